// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.Graphics.Display
{
	/// <summary>Screen orientations. (The namespace is imported by views of part 009.)</summary>
	[Flags]
	public enum DisplayOrientations
	{
		None = 0,
		Landscape = 1,
		Portrait = 2,
		LandscapeFlipped = 4,
		PortraitFlipped = 8,
	}
}
