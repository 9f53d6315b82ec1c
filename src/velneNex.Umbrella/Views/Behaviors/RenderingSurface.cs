/*
 * Which surface to render against: the default, the full window, or the visible area.
 */
namespace velneNex.Umbrella.Views.Behaviors
{
	public enum RenderingSurface
	{
		Default = 0,
		FullWindow = 1,
		VisibleArea = 2,
	}
}
