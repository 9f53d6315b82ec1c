// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Media
{
	public enum Stretch
	{
		None = 0,
		Fill = 1,
		Uniform = 2,
		UniformToFill = 3,
	}
}
