/*
 * Turns an ApplicationView's VisibleBoundsChanged event into a stream of the view's visible
 * bounds, with each notification delivered on the given dispatcher scheduler. The two methods
 * differ only in the GetAndObserve form's SelectUnit and StartWithUnit steps, which add a leading
 * signal so the bounds can be read before any change.
 */
using velneNex.Umbrella.Extensions;
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using Windows.Foundation;
using Windows.UI.ViewManagement;
using IObservable = System.IObservable<Windows.Foundation.Rect>;

namespace ApplicationFramework.Extensions
{
    public static class ApplicationViewExtensions
    {
        public static IObservable GetAndObserveVisibleBounds(this ApplicationView applicationView, IScheduler dispatcherScheduler)
        {
            // Bounds are read from the view as each notification runs on the scheduler, not taken
            // from the event args, so the value is whatever the view holds at that moment.
            return Observable
                .FromEventPattern<TypedEventHandler<ApplicationView, object>, ApplicationView, object>(
                    h => applicationView.VisibleBoundsChanged += h,
                    h => applicationView.VisibleBoundsChanged -= h,
                    dispatcherScheduler)
                .SelectUnit()
                .StartWithUnit(dispatcherScheduler)
                .Select(_ => applicationView.VisibleBounds);
        }

        public static IObservable ObserveVisibleBounds(this ApplicationView applicationView, IScheduler dispatcherScheduler)
        {
            return Observable
                .FromEventPattern<TypedEventHandler<ApplicationView, object>, ApplicationView, object>(
                    h => applicationView.VisibleBoundsChanged += h,
                    h => applicationView.VisibleBoundsChanged -= h,
                    dispatcherScheduler)
                .Select(ep => applicationView.VisibleBounds);
        }
    }
}
