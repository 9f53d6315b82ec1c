// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml
{
	public enum GridUnitType
	{
		Auto = 0,
		Pixel = 1,
		Star = 2,
	}
}
