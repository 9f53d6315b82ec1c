// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Controls.Primitives
{
	public enum EdgeTransitionLocation
	{
		Left = 0,
		Top = 1,
		Right = 2,
		Bottom = 3,
	}
}
