// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Media.Animation
{
	public enum ClockState
	{
		Active = 0,
		Filling = 1,
		Stopped = 2,
	}
}
