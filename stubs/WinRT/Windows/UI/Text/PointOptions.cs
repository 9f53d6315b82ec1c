// Part of the stand-in for the Windows Runtime.
using System;
using Windows.UI.Xaml.Media;

namespace Windows.UI.Text
{
	[Flags]
	public enum PointOptions : uint
	{
		None = 0,
		IncludeInset = 1,
		Start = 32,
		ClientCoordinates = 256,
		AllowOffClient = 512,
		Transform = 1024,
		NoHorizontalScroll = 65536,
		NoVerticalScroll = 262144,
	}
}
