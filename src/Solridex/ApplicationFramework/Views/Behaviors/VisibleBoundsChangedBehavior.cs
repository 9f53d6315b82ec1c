using System;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using velneNex.Umbrella.Extensions;
using System.Reactive.Disposables;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Documents;
using velneNex.Umbrella.Views.Behaviors;
using System.Diagnostics.CodeAnalysis;
using Windows.UI.ViewManagement;
using Windows.Foundation;
using Windows.ApplicationModel.Core;

namespace ApplicationFramework.Views.Behaviors
{
	/// <summary>
	/// Behavior that detects, and resizes a control to, when the visible area changes.
	/// Used on Windows Phone only as the full size of the Window is always visible on Windows.
	/// </summary>
	public class VisibleBoundsChangedBehavior : BehaviorBase<FrameworkElement>
	{
		protected override System.IDisposable Attach()
		{
			var view = ApplicationView.GetForCurrentView();
			// The view is adjusted once on attach so the height is right before the first
			// VisibleBoundsChanged event.
			AdjustView(view);

			return Observable.FromEventPattern<TypedEventHandler<ApplicationView, Object>, Object>(h => view.VisibleBoundsChanged += h, h => view.VisibleBoundsChanged -= h, base.DispatcherScheduler)
				.Subscribe(
					eventArgs => AdjustView(view),
					e => this.Log().Error("An error occurred in {0}'s SelectionChanged subscription.".InvariantCultureFormat("VisibleBoundsChangedBehavior")));
		}

		private void AdjustView(ApplicationView view)
		{
			// When the window extends below the visible bounds, the height becomes twice the top
			// inset, never negative; for example VisibleBounds.Y of 24 gives 48. Otherwise the
			// height is 0.
			AssociatedObject.Height = Window.Current.Bounds.Height > view.VisibleBounds.Bottom ? Math.Max(0, view.VisibleBounds.Y * 2) : 0;
		}
	}
}
