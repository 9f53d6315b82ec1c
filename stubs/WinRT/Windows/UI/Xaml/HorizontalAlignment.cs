// Part of the stand-in for the Windows Runtime.
using System;
using Windows.UI.Xaml.Media;

namespace Windows.UI.Xaml
{
	public enum HorizontalAlignment
	{
		Left = 0,
		Center = 1,
		Right = 2,
		Stretch = 3,
	}
}
