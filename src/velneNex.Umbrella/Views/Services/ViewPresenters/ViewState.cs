/*
 * View states valued -1 to 2, Hidden being the default zero, plus transition directions.
 */
namespace velneNex.Umbrella.Views.Services.ViewPresenters
{
    public enum ViewState
    {
        Destroyed = -1,
        Hidden = 0,
        Covered = 1,
        Visible = 2
    }

    public enum TransitionDirection
    {
        Unknown,
        Forward,
        Backward
    }
}
