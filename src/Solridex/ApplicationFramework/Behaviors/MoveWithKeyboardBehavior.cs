namespace ApplicationFramework.Behaviors
{
    using System;

    using ApplicationFramework.Extensions;

    using velneNex.Umbrella.Extensions;
    using velneNex.Umbrella.Views.Behaviors;

    using Windows.UI.ViewManagement;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Media;

    /// <summary>
    /// Shifts the element up by the height the on-screen keyboard covers and back down when it
    /// hides. The offset is relative to the translation present at attach.
    /// </summary>
    public class MoveWithKeyboardBehavior : BehaviorBase<FrameworkElement>
    {
        /// <summary>
        /// Perform all of the required infrastructure and subscriptions necessary to implement the
        ///             behavior or action.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.IDisposable" /> that cleans up the <seealso cref="M:Attach" /> method.
        /// </returns>
        protected override System.IDisposable Attach()
        {
            // The existing transform may be either a composite or a translate transform.
            var transform = this.AssociatedObject.RenderTransform as CompositeTransform;
            var translateTransform = this.AssociatedObject.RenderTransform as TranslateTransform;
            
            // With no existing composite or translate transform, a new translate transform
            // replaces whatever RenderTransform held.
            if (transform == null && translateTransform == null)
            {
                this.AssociatedObject.RenderTransform = translateTransform = new TranslateTransform();
            }
            
            // For example, a starting offset of 20 and an occluded height of 300 give -280. A
            // height of 0 restores 20.
            var startingOffset = transform?.TranslateY ?? translateTransform.Y;
            var inputPane = InputPane.GetForCurrentView();

            return inputPane.ObserveOccludedHeight(this.DispatcherScheduler)
                .Subscribe(height =>
                {
                    if (transform != null)
                    {
                        transform.TranslateY = startingOffset - height;
                    }
                    else
                    {
                        translateTransform.Y = startingOffset - height;
                    }
                },
                error => this.Log().Error("Observing the InputPane's height.", error));
        }
    }
}
