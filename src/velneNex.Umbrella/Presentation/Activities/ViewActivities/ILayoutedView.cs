/*
 * Read side of a laid-out view: its window id, dispatcher scheduler, layouting infos, element, and
 * an observable LayoutedState.
 */
using System;
using System.Reactive.Concurrency;
using Windows.UI.Xaml;
using velneNex.Umbrella.Activities.ViewActivities;

namespace velneNex.Umbrella.Presentation.Activities.ViewActivities
{
	public interface ILayoutedView
	{
		int WindowId { get; }

		IScheduler Dispatcher { get; }

		LayoutingInfos LayoutingInfos { get; }

		FrameworkElement Content { get; }

		IObservable<LayoutedState> GetAndObserveState();
	}
}
