/*
 * Shows a view inside a Flyout and completes when the flyout closes. ShowAndWaitForExit waits for
 * two values that are built on the dispatcher scheduler: a new flyout holding the view, and a
 * placement target. It then shows the flyout and waits for its Closed event. The placement target
 * is a host registered under the view model's type name, or the root target when there is none.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Views.WinRT.Behaviors;

namespace velneNex.Umbrella.Views.Messaging.DisplayStrategies
{
	/// <summary>
	/// Flyout Display Strategy.
	/// </summary>
	public class FlyoutDisplayStrategy : IAsyncMessaginServiceDisplayStrategy
	{
		private readonly FrameworkElement _view;
		private readonly FlyoutPlacementMode _placement;
		private readonly IScheduler _dispatcher;
		private readonly FrameworkElement _rootPlacementTarget;

		/// <summary>
		/// Uses Top as the default placement.
		/// </summary>
		public FlyoutDisplayStrategy(FrameworkElement view, FrameworkElement rootPlacementTarget, IScheduler dispatcherScheduler)
			: this(view, rootPlacementTarget, FlyoutPlacementMode.Top, dispatcherScheduler)
		{
		}

		public FlyoutDisplayStrategy(FrameworkElement view,FrameworkElement rootPlacementTarget, FlyoutPlacementMode placement, IScheduler dispatcherScheduler)
		{
			_view = view.Validation().NotNull("view");
			_rootPlacementTarget = rootPlacementTarget.Validation().NotNull("rootPlacementTarget");
			_dispatcher = dispatcherScheduler.Validation().NotNull("dispatcherScheduler");
			_placement = placement;
		}

		public IAsyncValue<Unit> ShowAndWaitForExit()
		{
			// Zip starts showing only once both deferred values exist; Finally hides the flyout
			// whether the wait ends by closing, error or unsubscription.
			return AsyncValueExtensions.AsAsyncValue(Observable.Zip(
					CreateFlyout(),
					GetPlacementTarget(),
					(flyout, placementTarget) => new { flyout, placementTarget }))
				.SelectValue(r => ShowFlyout(r.flyout, r.placementTarget)
					.Finally(() => r.flyout.Hide())
					.SubscribeOn(_dispatcher)
					.AsAsyncValue());
		}

		private IAsyncValue<Flyout> CreateFlyout()
		{
			return AsyncValue.DeferredStart<Flyout>(() =>
			{
				var flyout = new Flyout
				{
					Content = _view,
					Placement = _placement
				};
				return flyout;
			}, _dispatcher);
		}

		private IAsyncValue<FrameworkElement> GetPlacementTarget()
		{
			return AsyncValue.DeferredStart(() =>
			{
				var context = _view.DataContext as ViewModelBase;
				// Without a ViewModelBase data context there is no type name to look up a host.
				if (context == null)
				{
					return _rootPlacementTarget;
				}

				// The key is the short runtime type name, e.g. a LoginViewModel context looks up
				// "LoginViewModel".
				return FlyoutHostBehavior.GetFlyoutHost(context.GetType().Name) ?? _rootPlacementTarget;
			}, _dispatcher);
		}

		private IAsyncValue<Unit> ShowFlyout(Flyout flyout, FrameworkElement placementTarget)
		{
			// Never never completes by itself, so the result completes only when TakeUntil sees
			// the Closed event; the flyout opens at subscription time.
			return
				Observable.Never<Unit>()
					.DoOnSubscribe(() => flyout.ShowAt(placementTarget))
					.TakeUntil(ObserveClosed(flyout))
					.SubscribeOn(_dispatcher)
					.SelectCompletedAsUnit();
		}

		private static IAsyncValue<Unit> ObserveClosed(Flyout flyout)
		{
			return Observable.FromEventPattern<EventHandler<object>, object>(
				h => flyout.Closed += h,
				h => flyout.Closed -= h,
				Scheduler.Immediate)
				.SelectUnit()
				.AsAsyncValue();
		}
	}
}
