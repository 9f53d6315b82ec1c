/*
 * When the IsEditing attached value on a StarStackPanel changes, the change callback resizes the
 * panel. When it becomes true, the panel's height becomes the current view's visible height minus
 * the height the on-screen input pane covers. When it becomes false, the height returns to
 * automatic sizing. A layout pass is then forced.
 */
using System.Diagnostics.CodeAnalysis;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Behaviors;
using velneNex.Umbrella.Views.Controls;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;

namespace ApplicationFramework.Behaviors
{
    /// <summary>
    /// Resizes the panel to the visible height left by the soft keyboard so it doesn't overlap the keyboard
    /// </summary>
    public static class IsEditingToControlHeightBehavior
    {
        /// <summary>
        /// Identifies the <see cref="IsEditing"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsEditing =
            DependencyProperty.RegisterAttached(
                "IsEditing",
                typeof(bool),
                typeof(IsEditingToControlHeightBehavior),
                new PropertyMetadata(
                    false,
                    OnIsEditingChanged
                )
            );

        /// <summary>
        /// Typed to StarStackPanel, matching the type the change callback casts to.
        /// </summary>
        public static bool GetIsEditing(StarStackPanel panel)
        {
            return (bool)panel.GetValue(IsEditing);
        }

        public static void SetIsEditing(StarStackPanel panel, bool value)
        {
            panel.SetValue(IsEditing, value);
        }

        private static void OnIsEditingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var isEditing = (bool)e.NewValue;

            (d as StarStackPanel).Maybe<StarStackPanel>(associatedObject =>
            {
                var input = InputPane.GetForCurrentView();
                if (isEditing)
                {
                    ApplicationView view = ApplicationView.GetForCurrentView();
                    var rect = input.OccludedRect;
                    // Example: with a visible height of 800 and an occluded rectangle 300 high,
                    // the panel is set to 500.
                    var height = view.VisibleBounds.Height - rect.Height;
                    associatedObject.Height = height;
                }
                else
                {
                    // NaN clears the fixed height so layout sizes the panel from its content and
                    // container again.
                    associatedObject.Height = double.NaN;
                }
                // Forces the new height to be measured and arranged now instead of on the next
                // layout pass.
                associatedObject.UpdateLayout();
            });
        }
    }
}
