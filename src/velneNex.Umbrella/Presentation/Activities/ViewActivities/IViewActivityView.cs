/*
 * Per-window view data: the window id, a dispatcher scheduler and layouting infos.
 */
using System.Reactive.Concurrency;
using velneNex.Umbrella.Activities.ViewActivities;

namespace velneNex.Umbrella.Presentation.Activities.ViewActivities
{
	public interface IViewActivityView
	{
		int WindowId { get; }

		IScheduler Dispatcher { get; }

		LayoutingInfos LayoutingInfos { get; }
	}
}
