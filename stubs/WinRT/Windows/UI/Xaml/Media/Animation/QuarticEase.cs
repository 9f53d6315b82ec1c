// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Media.Animation
{
	public sealed class QuarticEase : EasingFunctionBase
	{
	}
}
