/*
 * Gives a Control keyboard focus once the behavior attaches. The focus call is queued on the
 * control's dispatcher rather than run inline. Changing IsEnabled re-attaches, so the new value
 * takes effect on the current control.
 */
using System;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Behaviors;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Components.Search.Views
{
    public class AutoFocusBehavior : AutoDisposableLoadBehaviorBase<Control>
    {
        public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.Register(
            "IsEnabled", typeof (bool), typeof (AutoFocusBehavior), new PropertyMetadata(true, IsEnabledChanged));

        /// <summary>
        /// Any change, to true or to false, calls ReAttach, so Attach runs again and reads the new
        /// value.
        /// </summary>
        private static void IsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((AutoFocusBehavior) d).ReAttach();
        }

        public bool IsEnabled
        {
            get { return (bool) GetValue(IsEnabledProperty); }
            set { SetValue(IsEnabledProperty, value); }
        }

        protected override IDisposable Attach()
        {
            if (!IsEnabled)
            {
                return Disposable.Empty;
            }

            // The parameterless Focus is the ControlExtensions helper. Disposing the returned
            // handle cancels the focus if the dispatcher has not yet run it.
            return Scheduler.Schedule(new CoreDispatcherScheduler(Dispatcher), () => AssociatedObject.Focus());
        }
    }
}
