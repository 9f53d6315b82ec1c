/*
 * Names the presenter, layout and region used to place a view.
 */
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Presentation.Activities.ViewActivities
{
    public class LayoutingInfos
    {
        public LayoutingInfos(string presenter, string layout, string region)
        {
            Presenter = presenter;
            Layout = layout;
            Region = region;
        }

        public string Presenter { get; }
        public string Layout { get; }
        public string Region { get; }

        public override string ToString()
        {
            // Gives e.g. "A / B / C" for those three values, formatted with the invariant culture.
            return "{0} / {1} / {2}".InvariantCultureFormat(Presenter, Layout, Region);
        }
    }
}
