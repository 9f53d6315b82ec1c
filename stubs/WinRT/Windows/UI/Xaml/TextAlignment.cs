// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml
{
	public enum TextAlignment
	{
		Center = 0,
		Left = 1,
		Right = 2,
	}
}
