using System;
using System.Linq;
using System.Reactive.Linq;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Extensions;
using Windows.System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Input;

namespace ApplicationFramework.Extensions
{
    /// <summary>
    /// Observable wrappers for UIElement input events.
    /// </summary>
    public static class UIElementExtensions
    {
        /// <summary>
        /// Observes the holding.
        /// </summary>
        /// <returns>The holding.</returns>
        /// <param name="element">Element.</param>
        /// <param name="useCapture">Mark when firing 'Holding'.</param>
        public static IObservable<HoldingRoutedEventArgs> ObserveHolding(this UIElement element, bool useCapture = false)
        {
            // Each Holding event that passes through has Handled overwritten with useCapture. With
            // the default false, this clears a true value set earlier on the route.
            return Observable.Do(Observable.FromEventPattern<HoldingEventHandler, HoldingRoutedEventArgs>(
                eventHandler =>
                {
                    element.Holding += eventHandler;
                },
                eventHandler =>
                {
                    element.Holding -= eventHandler;
                },
                element.GetDispatcherScheduler()).Select(ep => ep.EventArgs), args =>
                {
                    // Runs before subscribers see the args, so they observe the Handled value
                    // already applied.
                    args.Handled = useCapture;
                });
        }

        /// <summary>
        /// Observes the double tapped.
        /// </summary>
        /// <returns>The double tapped.</returns>
        /// <param name="element">Element.</param>
        /// <param name="useCapture">Mark when firing 'DoubleTapped'.</param>
        public static IObservable<DoubleTappedRoutedEventArgs> ObserveDoubleTapped(this UIElement element, bool useCapture = false)
        {
            // Same rule as ObserveHolding: Handled is forced to useCapture on every DoubleTapped
            // event.
            return Observable.Do(Observable.FromEventPattern<DoubleTappedEventHandler, DoubleTappedRoutedEventArgs>(
                eventHandler =>
                {
                    element.DoubleTapped += eventHandler;
                },
                eventHandler =>
                {
                    element.DoubleTapped -= eventHandler;
                },
                element.GetDispatcherScheduler()).Select(ep => ep.EventArgs), args =>
                {
                    args.Handled = useCapture;
                });
        }

        /// <summary>
        /// Observes the key down.
        /// </summary>
        /// <returns>The key down.</returns>
        /// <param name="element">Element.</param>
        public static IObservable<KeyRoutedEventArgs> ObserveKeyDown(this UIElement element)
        {
            // Handlers are attached on subscribe and removed on dispose. Rx runs both on the
            // element's dispatcher scheduler, so the element is touched on its own thread even
            // when subscribed elsewhere.
            return Observable.FromEventPattern<KeyEventHandler, KeyRoutedEventArgs>(
                eventHandler =>
                {
                    element.KeyDown += eventHandler;
                },
                eventHandler =>
                {
                    element.KeyDown -= eventHandler;
                },
                element.GetDispatcherScheduler()).Select(ep => ep.EventArgs);
        }

        /// <summary>
        /// Observes the tapped.
        /// </summary>
        /// <returns>The tapped.</returns>
        /// <param name="element">Element.</param>
        private static IObservable<TappedRoutedEventArgs> ObserveTapped(this UIElement element)
        {
            // Same attach and detach pattern as ObserveKeyDown, with Handled left untouched.
            return Observable.FromEventPattern<Windows.UI.Xaml.Input.TappedEventHandler, TappedRoutedEventArgs>(
                eventHandler =>
                {
                    element.Tapped += eventHandler;
                },
                eventHandler =>
                {
                    element.Tapped -= eventHandler;
                },
                element.GetDispatcherScheduler()).Select(ep => ep.EventArgs);
        }
    }
}
