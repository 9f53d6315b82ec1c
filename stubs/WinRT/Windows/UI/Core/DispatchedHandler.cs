// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Core
{
	public delegate void DispatchedHandler();
}
