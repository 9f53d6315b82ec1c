/*
 * Slideshow interaction flags: Control is zero, Default allows right-click only, and Immersive
 * combines Window with both app bars hidden.
 */
namespace velneNex.Umbrella.Views.Controls
{
	using System;

	[Flags]
	public enum SlideShowInteractionOptions
	{
		Control = 0,
		Window = 2,
		AllowRightClick = 4,
		HideTopAppBar = 1024,
		HideBottomAppBar = 2048,
		Default = AllowRightClick,
		Immersive = Window | HideTopAppBar | HideBottomAppBar,
	}
}
