/*
 * Two media player states, Playing at zero and Paused.
 */
namespace velneNex.Umbrella.Views.Controls
{
	public enum MediaPlayerState
	{
		Playing = 0,
		Paused = 1,
	}
}
