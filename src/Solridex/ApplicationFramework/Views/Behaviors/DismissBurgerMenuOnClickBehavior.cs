/*
 * Closes an enclosing SideMenuContentControl when the associated button is clicked. Attach turns
 * Click into an observable on the dispatcher scheduler and, on each click, sets IsOpened to false
 * on the control that FindFirstParent returns.
 */
using System;
using ApplicationFramework.Views.Controls;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Behaviors;
using velneNex.Umbrella.Views.Extensions;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls.Primitives;
using System.Reactive.Linq;
using Windows.UI.Core;

namespace ApplicationFramework.Views.Behaviors
{
    /// <summary>
    /// Behavior to close the burger menu
    /// </summary>
    public class DismissBurgerMenuOnClickBehavior : BehaviorBase<ButtonBase>
    {
        /// <summary>
        /// Called when [attached]
        /// </summary>
        /// <returns>IDisposable.</returns>
        protected override IDisposable Attach()
        {
            // Disposing the returned subscription runs the remove lambda and detaches the Click
            // handler. Stream errors are logged, not rethrown.
            return Observable.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(h => AssociatedObject.Click += h,
                h => AssociatedObject.Click -= h
            , DispatcherScheduler)
            .Subscribe(_ =>
            {
                var burgerMenu = AssociatedObject.FindFirstParent<SideMenuContentControl>();
                // If no menu is found or it is already closed, the click does nothing.
                if (burgerMenu != null && burgerMenu.IsOpened)
                {
                    burgerMenu.IsOpened = false;
                }
            },
            ex => this.Log().Error("Subscription error", ex));
        }
    }
}
