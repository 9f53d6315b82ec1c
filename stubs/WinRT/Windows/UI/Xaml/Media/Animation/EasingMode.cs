// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Media.Animation
{
	public enum EasingMode
	{
		EaseOut = 0,
		EaseIn = 1,
		EaseInOut = 2,
	}
}
