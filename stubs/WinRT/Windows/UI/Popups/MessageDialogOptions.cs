// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Popups
{
	[Flags]
	public enum MessageDialogOptions : uint
	{
		None = 0,
	}
}
