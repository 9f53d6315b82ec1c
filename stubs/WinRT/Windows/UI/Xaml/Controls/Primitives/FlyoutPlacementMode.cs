// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Controls.Primitives
{
	public enum FlyoutPlacementMode
	{
		Top = 0,
		Bottom = 1,
		Left = 2,
		Right = 3,
		Full = 4,
	}
}
