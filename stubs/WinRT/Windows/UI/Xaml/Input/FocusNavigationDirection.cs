// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Input
{
	public enum FocusNavigationDirection
	{
		Next = 0,
		Previous = 1,
		Up = 2,
		Down = 3,
		Left = 4,
		Right = 5,
		None = 6,
	}
}
