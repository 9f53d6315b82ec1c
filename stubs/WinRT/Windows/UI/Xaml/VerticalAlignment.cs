// Part of the stand-in for the Windows Runtime.
using System;
using Windows.UI.Xaml.Media;

namespace Windows.UI.Xaml
{
	public enum VerticalAlignment
	{
		Top = 0,
		Bottom = 2,
		Stretch = 3,
	}
}
