// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Input
{
	[Flags]
	public enum ManipulationModes : uint
	{
		None = 0,
		TranslateX = 1,
		TranslateY = 2,
		All = 65535,
		System = 65536,
	}
}
