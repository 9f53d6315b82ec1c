/*
 * Sets IsFocused to true whenever the element gets focus. It does so through a GotFocus
 * subscription that is released with the disposable returned from Attach. This code only ever
 * writes true.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Behaviors;
using Windows.UI.Xaml;

namespace ApplicationFramework.Behaviors
{
    public class OnFocusBehavior : BehaviorBase<FrameworkElement>
    {
        public static readonly DependencyProperty IsFocusedProperty =
                DependencyProperty.Register("IsFocused", typeof(bool), typeof(OnFocusBehavior), new PropertyMetadata(false));

        public bool IsFocused
        {
            get { return (bool)GetValue(IsFocusedProperty); }
            set { SetValue(IsFocusedProperty, value); }
        }

        protected override IDisposable Attach()
        {
            var disposable = new CompositeDisposable();
            Observable.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(h => AssociatedObject.GotFocus += h, h => AssociatedObject.GotFocus -= h, DispatcherScheduler)
                .Subscribe(eventArgs =>
                {
                    // Writing true again when the value is already true raises no dependency
                    // property change, so bindings see only the first transition.
                    IsFocused = true;
                },
                e => this.Log().Error("An error occurred in OnFocusBehavior GotFocus subscription."))
                .DisposeWith(disposable);

            return disposable;
        }
    }
}
