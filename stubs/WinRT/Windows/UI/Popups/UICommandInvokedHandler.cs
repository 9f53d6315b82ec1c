// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Popups
{
	public delegate void UICommandInvokedHandler(IUICommand command);
}
