// Part of the stand-in for the Windows Runtime.
using System;
using Windows.UI.Xaml.Input;

namespace Windows.UI.Xaml
{
	public enum FocusState
	{
		Unfocused = 0,
		Pointer = 1,
		Keyboard = 2,
		Programmatic = 3,
	}
}
