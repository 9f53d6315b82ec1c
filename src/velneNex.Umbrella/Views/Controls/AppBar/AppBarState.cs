/*
 * App bar states, with NotSet at zero as the unset value.
 */
namespace velneNex.Umbrella.Views.Controls.AppBar
{
	public enum AppBarState
	{
		NotSet = 0,
		Open = 1,
		StickyOpen = 2,
		Close = 3,
	}
}
