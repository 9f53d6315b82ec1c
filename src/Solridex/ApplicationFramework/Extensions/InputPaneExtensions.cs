/*
 * Reports how much height the on-screen input pane covers, by merging its Showing and Hiding
 * events on the dispatcher scheduler. Each event's height comes from the OccludedRect in its args.
 * GetAndObserveOccludedHeight also emits a starting value. ObserveOccludedHeight waits for the
 * first show or hide.
 */
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using Windows.Foundation;
using Windows.UI.ViewManagement;
using velneNex.Umbrella.Extensions;

namespace ApplicationFramework.Extensions
{
    public static class InputPaneExtensions
    {
        public static IObservable<double> GetAndObserveOccludedHeight(this InputPane inputPane, IScheduler dispatcherScheduler)
        {
            // The StartWith argument is evaluated when this method is called, not at subscription.
            // A subscription made later still begins with the height as it was at the call.
            return Observable
                .Merge(
                    dispatcherScheduler,
                    Observable.FromEventPattern<TypedEventHandler<InputPane, InputPaneVisibilityEventArgs>, InputPaneVisibilityEventArgs>(
                        h => inputPane.Showing += h,
                        h => inputPane.Showing -= h,
                        dispatcherScheduler),
                    Observable.FromEventPattern<TypedEventHandler<InputPane, InputPaneVisibilityEventArgs>, InputPaneVisibilityEventArgs>(
                        h => inputPane.Hiding += h,
                        h => inputPane.Hiding -= h,
                        dispatcherScheduler))
                .Select(ep => ep.EventArgs.OccludedRect.Height)
                .StartWith(dispatcherScheduler, inputPane.OccludedRect.Height);
        }

        /// <summary>
        /// Subscribers get nothing until the pane next shows or hides.
        /// </summary>
        public static IObservable<double> ObserveOccludedHeight(this InputPane inputPane, IScheduler dispatcherScheduler)
        {
            return Observable
                .Merge(
                    dispatcherScheduler,
                    Observable.FromEventPattern<TypedEventHandler<InputPane, InputPaneVisibilityEventArgs>, InputPaneVisibilityEventArgs>(
                        h => inputPane.Showing += h,
                        h => inputPane.Showing -= h,
                        dispatcherScheduler),
                    Observable.FromEventPattern<TypedEventHandler<InputPane, InputPaneVisibilityEventArgs>, InputPaneVisibilityEventArgs>(
                        h => inputPane.Hiding += h,
                        h => inputPane.Hiding -= h,
                        dispatcherScheduler))
                .Select(ep => ep.EventArgs.OccludedRect.Height);
        }
    }
}
