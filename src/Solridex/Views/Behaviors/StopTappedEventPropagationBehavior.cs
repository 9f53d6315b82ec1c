/*
 * Marks each Tapped event on the attached element as handled or not, according to
 * IsTappedEventPropagationStopped. By default, taps therefore do not reach ancestor handlers that
 * skip handled events.
 */
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Behaviors;
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Input;

namespace Solridex.Views.Behaviors
{
	public class StopTappedEventPropagationBehavior : BehaviorBase<FrameworkElement>
    {
        /// <summary>
        /// Defaults to true, so attaching the behavior alone stops propagation.
        /// </summary>
        public static readonly DependencyProperty IsTappedEventPropagationStoppedProperty =
            DependencyProperty.Register("IsTappedEventPropagationStopped", typeof(bool), typeof(StopTappedEventPropagationBehavior), new PropertyMetadata(true));

        public bool IsTappedEventPropagationStopped
        {
            get { return (bool)GetValue(IsTappedEventPropagationStoppedProperty); }
            set { SetValue(IsTappedEventPropagationStoppedProperty, value); }
        }
        
        protected override IDisposable Attach()
        {
            var disposables = new CompositeDisposable();

            // The property is read on each tap, so changing it takes effect without reattaching.
            // Disposing the composite removes the handler, and an error is logged and ends the
            // subscription.
            Observable
                .FromEventPattern<TappedEventHandler, TappedRoutedEventArgs>(
                    h => AssociatedObject.Tapped += h,
                    h => AssociatedObject.Tapped -= h,
                    DispatcherScheduler)
                .Subscribe(eventArgs => eventArgs.EventArgs.Handled = IsTappedEventPropagationStopped, 
                e => this.Log().Error("An error occurred in {0}'s Tapped subscription.".InvariantCultureFormat(nameof(StopTappedEventPropagationBehavior))))
                .DisposeWith(disposables);

            return disposables;
        }


    }
}
