/*
 * Lets XAML switch a VirtualizingStackPanel between vertical and horizontal stacking through an
 * attached ReadingMode value. Each change first hooks the enclosing FlipView's next selection
 * change, but only when that FlipView is past its first item.
 */
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Extensions;
using Solridex.Business.Entities;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Behaviors
{
    public static partial class PanelOrientationBehavior
    {
        /// <summary>
        /// The default is Scrolling, so the change callback fires only once a different value is
        /// set on a panel.
        /// </summary>
        public static readonly DependencyProperty ReadingModeProperty =
            DependencyProperty.RegisterAttached("ReadingMode", typeof(ReadingMode),
                typeof(PanelOrientationBehavior), new PropertyMetadata(ReadingMode.Scrolling, OnReadingModeChanged));

        public static ReadingMode GetReadingMode(VirtualizingStackPanel panel)
        {
            return (ReadingMode)panel.GetValue(ReadingModeProperty);
        }

        public static void SetReadingMode(VirtualizingStackPanel panel, ReadingMode value)
        {
            panel.SetValue(ReadingModeProperty, value);
        }

        private static void OnReadingModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var readingMode = (ReadingMode) e.NewValue;

            (d as VirtualizingStackPanel).Maybe(
                panel =>
                {
                    // Hooked before the orientation switch and layout pass, so the handler is
                    // already attached when they run.
                    InterceptNextSelectionChange(panel);

                    // Scrolling gives Vertical, and every other mode gives Horizontal.
                    panel.Orientation = readingMode == ReadingMode.Scrolling
                        ? Orientation.Vertical
                        : Orientation.Horizontal;

                    panel.UpdateLayout();
                });
        }

        private static void InterceptNextSelectionChange(VirtualizingStackPanel panel)
        {
            panel.FindFirstParent<FlipView>()
                .Maybe(flipView =>
                {
                    // At index 0 nothing is subscribed.
                    if (flipView.SelectedIndex > 0)
                    {
                        flipView.SelectionChanged += OnNextSelectionChanged;
                    }
                });
        }
    }
}
