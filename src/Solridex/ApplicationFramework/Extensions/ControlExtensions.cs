/*
 * Exposes a control's focus as a stream that starts with the current FocusState and then updates
 * on each GotFocus or LostFocus. DistinctUntilChanged drops repeats. For example, a GotFocus while
 * the control is already in Keyboard state emits nothing.
 */
using velneNex.Umbrella.Extensions;
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using IObservable = System.IObservable<Windows.UI.Xaml.FocusState>;

namespace ApplicationFramework.Extensions
{
    public static class ControlExtensions
    {
        /// <summary>
        /// Pointer, Keyboard and Programmatic all map to true, and only Unfocused maps to false.
        /// </summary>
        public static IObservable<bool> GetAndObserveIsFocused(this Control control)
        {
            return control.GetAndObserveFocusedState()
                .Select(s => s != FocusState.Unfocused);
        }

        public static IObservable GetAndObserveFocusedState(this Control control)
        {
            return Observable.Create<FocusState>(observer =>
            {
                // Scheduler.Immediate reads FocusState synchronously inside the event, before it
                // can change again.
                var onGotFocus = Observable.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(
                    h => control.GotFocus += h,
                    h => control.GotFocus -= h,
                    Scheduler.Immediate);

                var onLostFocus = Observable.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(
                    h => control.LostFocus += h,
                    h => control.LostFocus -= h,
                    Scheduler.Immediate);

                // Errors go to observer.Log().Error, not to OnError, so subscribers never see the
                // stream fail.
                var d = onGotFocus
                    .Merge(onLostFocus)
                    .Subscribe(
                        evt => observer.OnNext(control.FocusState),
                        ex => observer.Log().Error("focusChanged", ex)
                    );

                // Sent after both events are hooked, so a focus change cannot slip between the
                // initial read and the subscription.
                observer.OnNext(control.FocusState);

                return d;
            })
                .DistinctUntilChanged();
        }
    }
}
