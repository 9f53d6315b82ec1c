using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls.Primitives;

namespace ApplicationFramework.Behaviors
{
    /// <summary>
    /// Contains an attached property "IsVisible" that toggles the visibility of a FlyoutBase
    /// </summary>
    public static class AttachedFlyoutBehavior
    {
        /// <summary>
        /// Registers an attached property named "IsVisible"
        /// </summary>
        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.RegisterAttached(
            "IsVisible",
            typeof(bool),
            typeof(AttachedFlyoutBehavior),
            new PropertyMetadata(false, OnIsVisibleChanged));

        /// <summary>
        /// Gets the value Of IsVisibleProperty attached property for a given DependencyObject.
        /// </summary>
        /// <param name="obj">The element from which to read the IsVisibleProperty property value.</param>
        /// <returns>The retrieved value of IsVisibleProperty property.</returns>
        public static bool GetIsVisible(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsVisibleProperty);
        }

        /// <summary>
        /// Sets the value of IsVisibleProperty attached property for a given DependencyObject.
        /// </summary>
        /// <param name="obj">The element for which to set the IsVisibleProperty property value.</param>
        /// <param name="value">The new value to set.</param>
        public static void SetIsVisible(DependencyObject obj, bool value)
        {
            obj.SetValue(IsVisibleProperty, value);
        }

        /// <summary>
        /// Runs only when the value actually changes, so setting true twice in a row shows the
        /// flyout once; a hidden flyout stays hidden until the flag goes false and back to true.
        /// </summary>
        private static void OnIsVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var fe = d as FrameworkElement;

            if ((bool)e.NewValue)
            {
                // Needs a flyout set through FlyoutBase.AttachedFlyout on the same element; fe is
                // null when the property sits on a non-FrameworkElement.
                FlyoutBase.ShowAttachedFlyout(fe);
            }
            else
            {
                // The null check lets the flag go false on an element with no attached flyout
                // without throwing.
                FlyoutBase.GetAttachedFlyout(fe)?.Hide();
            }
        }
    }
}
