// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Controls
{
	public enum Orientation
	{
		Vertical = 0,
		Horizontal = 1,
	}
}
