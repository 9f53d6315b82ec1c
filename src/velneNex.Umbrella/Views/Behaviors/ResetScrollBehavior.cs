/*
 * Resets the scroll position of the nearest ScrollViewer ancestor when the behavior attaches,
 * running the asynchronous reset on the dispatcher scheduler and logging any failure.
 */
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Extensions;
using System;
using System.Reactive.Disposables;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Behaviors
{
	public class ResetScrollBehavior : BehaviorBase<FrameworkElement>
	{
		protected override IDisposable Attach()
		{
			var svc = AssociatedObject.FindFirstParent<ScrollViewer>();
			// Without a ScrollViewer ancestor there is nothing to reset, and nothing is
			// subscribed.
			if (svc == null)
				return Disposable.Empty;

			return AsyncValue.FromTask(ct => svc.ResetScroll(ct), DispatcherScheduler)
				.Subscribe(_ => { },
					err => this.Log().Error("Error occurred in the ResetScroll subscription.", err));
		}
	}
}
