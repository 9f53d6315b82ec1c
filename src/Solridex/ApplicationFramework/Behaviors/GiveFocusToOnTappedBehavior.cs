using System;
using System.Reactive;
using System.Reactive.Linq;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Behaviors;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;

namespace ApplicationFramework.Behaviors
{
    /// <summary>
    /// On tapping the surface element to which this behavior is attached, 
    /// gives input focus to the control specified by the target control name
    /// </summary>
    /// <remarks>
    /// Allows a larger target for touch input for control such as text boxes that may enclose the tap surface but do not fill it
    /// Ex a text box with a frameworkelement as content; moving focus the text box ensures the this zone is associated with the text box if data is passed to it as content from the text view hierarchy
    /// </remarks>
    public class GiveFocusToOnTappedBehavior : BehaviorBase<FrameworkElement>
    {
        /// <summary>
        /// Identifies the <see cref="ControlName"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ControlNameNameProperty =
           DependencyProperty.Register("ControlName",
                                       typeof(string),
                                       typeof(GiveFocusToOnTappedBehavior),
                                       new PropertyMetadata(""));

        /// <summary>
        /// Gets or sets the name of the control receiving input focus when the attached element is tapped
        /// </summary>
        public string ControlName
        {
            // The default is an empty string; FindName searches the name scope of the attached
            // element, so the target must be named in that same scope.
            get { return (string)GetValue(ControlNameNameProperty); }
            set { SetValue(ControlNameNameProperty, value); }
        }

        /// <summary>
        /// Attaches to the associated object.
        /// </summary>
        /// <returns>A disposable object that when nulled or disposed, will unattach the behavior from the associated object.</returns>
        protected override IDisposable Attach()
        {
            // The subscription is returned directly, so disposing the behavior removes the Tapped
            // handler.
            return Observable.FromEventPattern<TappedEventHandler, TappedRoutedEventArgs>(
                h => AssociatedObject.Tapped += h,
                h => AssociatedObject.Tapped -= h,
                DispatcherScheduler
            ).Subscribe(
                eventArgs =>
                {
                    ((Control)AssociatedObject.FindName(ControlName))?.Focus(FocusState.Programmatic);
                },
                e => this.Log().Error("An error occurred in OnTappedGiveFocusBehavior Tapped subscription.", e)
            );
        }

    }
}
