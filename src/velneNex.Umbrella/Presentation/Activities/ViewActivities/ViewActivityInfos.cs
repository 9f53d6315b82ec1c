/*
 * Pairs an activity group with one of its items, and exposes that item's activity and depth next
 * to the group as read-only values.
 */
namespace velneNex.Umbrella.Presentation.Activities.ViewActivities
{
	public class ViewActivityInfos
	{
		private readonly ViewActivitiesGroupItem _item;

		public ViewActivityInfos(IViewActivitiesGroup group, ViewActivitiesGroupItem item)
		{
			_item = item;
			Group = group;
		}

		public IViewActivity Activity => _item.Activity;

		public int Depth => _item.Depth;

		public IViewActivitiesGroup Group { get; }
	}
}
