/*
 * Flag set of screen orientations that can be combined, with None as the empty set.
 */
namespace velneNex.Umbrella.Views.Behaviors
{
	using System;

	[Flags]
	public enum ScreenOrientation
	{
		None = 0,
		Landscape = 1,
		Portrait = 2,
		LandscapeFlipped = 4,
		PortraitFlipped = 8,
	}
}
