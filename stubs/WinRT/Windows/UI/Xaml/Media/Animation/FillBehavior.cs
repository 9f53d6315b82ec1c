// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Media.Animation
{
	public enum FillBehavior
	{
		HoldEnd = 0,
		Stop = 1,
	}
}
