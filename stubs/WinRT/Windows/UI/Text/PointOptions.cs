// Part of the stand-in for the Windows Runtime.
using System;
using Windows.UI.Xaml.Media;

namespace Windows.UI.Text
{
	[Flags]
	public enum PointOptions : uint
	{
		None = 0,
		Start = 32,
		NoHorizontalScroll = 65536,
	}
}
