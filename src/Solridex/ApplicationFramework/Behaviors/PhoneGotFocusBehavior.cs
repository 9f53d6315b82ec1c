using System;
using System.Diagnostics.CodeAnalysis;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Behaviors;
using Windows.UI.Xaml;

namespace ApplicationFramework.Behaviors
{
    /// <summary>
    /// Provides an IsFocused attached property to any framework element, which toggles on GotFocus/LostFocus.
    /// </summary>
    /// <remarks>
    /// Note that the IsFocused property is one-way: from the control to the property value. Set it all you want, it won't get focus.
    /// </remarks>
    public class PhoneGotFocusBehavior : BehaviorBase<FrameworkElement>
    {
        /// <summary>
        /// Identifies the <see cref="IsFocused"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsFocusedProperty =
            DependencyProperty.Register(
                "IsFocused",
                typeof(bool),
                typeof(PhoneGotFocusBehavior),
                new PropertyMetadata(false));

        /// <summary>
        /// Gets or sets whether the associated element is focused.
        /// </summary>
        public bool IsFocused
        {
            get { return (bool)GetValue(IsFocusedProperty); }
            set { SetValue(IsFocusedProperty, value); }
        }

        /// <summary>
        /// Attaches to the associated object.
        /// </summary>
        /// <returns>A disposable object that when nulled or disposed, will unattach the behavior from the associated object.</returns>
        [SuppressMessage("velnenex.Usage", "NV2005", Justification = "no real complexity")]
        protected override IDisposable Attach()
        {
            // Both subscriptions are held in one CompositeDisposable, so detaching removes the
            // GotFocus and LostFocus handlers together.
            return new CompositeDisposable(
                Observable.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(
                    h => this.AssociatedObject.GotFocus += h,
                    h => this.AssociatedObject.GotFocus -= h,
                    DispatcherScheduler
                 )
                 .Throttle(TimeSpan.FromMilliseconds(50), DispatcherScheduler)
                 .StartWith()
                 .Subscribe(_ =>
                 {
                     // Throttle holds GotFocus for 50 ms, and a new GotFocus in that time restarts
                     // the wait; a LostFocus in the gap sets false first, and then this sets true
                     // after it.
                     this.IsFocused = true;
                 },
                 ex => this.Log().Error("An error occurred in GotFocusBehavior GotFocus subscription.", ex)
                ),

                Observable.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(
                    h => this.AssociatedObject.LostFocus += h,
                    h => this.AssociatedObject.LostFocus -= h,
                    DispatcherScheduler
                )
                .Subscribe(_ =>
                {
                    // LostFocus is not throttled, so losing focus shows up at once.
                    this.IsFocused = false;
                },
                ex => this.Log().Error("An error occurred in GotFocusBehavior LostFocus subscription.", ex)
                )
            );
        }
    }
}
