// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Media.Imaging
{
	[Flags]
	public enum BitmapCreateOptions
	{
		None = 0,
	}
}
