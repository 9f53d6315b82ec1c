// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.ObjectModel;

namespace Windows.UI.Xaml.Media.Animation
{
	public sealed class TimelineCollection : Collection<Timeline>
	{
	}
}
