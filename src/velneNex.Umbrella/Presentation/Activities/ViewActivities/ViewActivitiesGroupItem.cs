/*
 * Pairs a view activity with its depth in a group; the depth can change after construction, the
 * activity cannot.
 */
namespace velneNex.Umbrella.Presentation.Activities.ViewActivities
{
    public class ViewActivitiesGroupItem
    {
        public ViewActivitiesGroupItem(IViewActivity activity, int depth)
        {
            Activity = activity;
            Depth = depth;
        }

        public int Depth { get; set; }
        public IViewActivity Activity { get; }
    }
}
