/*
 * Counts Click events of the attached Button in ClickCount, a bindable dependency property that
 * starts at 0.
 */
using System;
using System.Reactive.Linq;
using Solridex.Views.Behaviors;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views;
using velneNex.Umbrella.Views.Behaviors;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using System.Runtime.InteropServices.WindowsRuntime;

namespace Solridex.Views.Behaviors
{
    public class ButtonClickCounterBehavior : BehaviorBase<Button>
    {
        /// <summary>
        /// Registered as an int with default 0, so bindings on ClickCount see each increment.
        /// </summary>
        public static readonly DependencyProperty ClickCountProperty =
            DependencyProperty.Register(
                "ClickCount",
                typeof(int),
                typeof(ButtonClickCounterBehavior),
                new PropertyMetadata(0));

        public int ClickCount
        {
            get { return (int)GetValue(ClickCountProperty); }
            set { SetValue(ClickCountProperty, value); }
        }

        /// <summary>
        /// Observes Click on DispatcherScheduler; disposing the returned subscription removes the
        /// handler. Errors are logged, not rethrown.
        /// </summary>
        protected override IDisposable Attach()
        {
            return Observable.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(
                h => AssociatedObject.Click += h,
                h => AssociatedObject.Click -= h,
                DispatcherScheduler)
                .Subscribe(
                    _ =>
                    {
                        // Reads and writes through the dependency property, so each click raises a
                        // property change.
                        ClickCount++;
                    },
                    ex => this.Log().Error("ButtonClickCounterBehavior Subscription error", ex));
        }
    }
}
