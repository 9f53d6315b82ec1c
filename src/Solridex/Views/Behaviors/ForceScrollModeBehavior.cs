/*
 * Maps a ReadingMode to a pair of scroll modes. The Scrolling mode allows only vertical scrolling,
 * and any other mode allows only horizontal scrolling. When the attached value changes, the modes
 * are set as ScrollViewer attached properties on the element itself. They are also written onto
 * the first ScrollViewer found among its children, which is then asked to invalidate its scroll
 * info.
 */
using Solridex.Business.Entities;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Extensions;

namespace Solridex.Views.Behaviors
{
    public static class ForceScrollModeBehavior
    {
        /// <summary>
        /// The default is Scrolling, and the callback runs only when the value changes. An element
        /// that keeps the default therefore gets no scroll modes set by this behavior.
        /// </summary>
        public static readonly DependencyProperty ReadingModeProperty =
            DependencyProperty.RegisterAttached("ReadingMode", typeof(ReadingMode), typeof(ForceScrollModeBehavior),
                new PropertyMetadata(ReadingMode.Scrolling, OnReadingModeChanged));

        public static ReadingMode GetReadingMode(DependencyObject obj)
        {
            return (ReadingMode) obj.GetValue(ReadingModeProperty);
        }

        public static void SetReadingMode(DependencyObject obj, ReadingMode value)
        {
            obj.SetValue(ReadingModeProperty, value);
        }

        private static void OnReadingModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var readingMode = (ReadingMode) e.NewValue;

            var horizontalScrollMode = ReadingModeToHorizontalScrollMode(readingMode);
            var verticalScrollMode = ReadingModeToVerticalScrollMode(readingMode);

            ScrollViewer.SetHorizontalScrollMode(d, horizontalScrollMode);
            ScrollViewer.SetVerticalScrollMode(d, verticalScrollMode);

            // Maybe applies the lambda to the found child ScrollViewer. InvalidateScrollInfo makes
            // that viewer refresh its scroll state under the new modes.
            d?.FindFirstChild<ScrollViewer>()
                .Maybe(scrollViewer =>
                {
                    scrollViewer.HorizontalScrollMode = horizontalScrollMode;
                    scrollViewer.VerticalScrollMode = verticalScrollMode;
                    scrollViewer.InvalidateScrollInfo();
                });
        }

        private static ScrollMode ReadingModeToHorizontalScrollMode(ReadingMode readingMode)
        {
            // Every value other than Scrolling falls to default, giving Auto horizontally here and
            // Disabled vertically below.
            switch (readingMode)
            {
                case ReadingMode.Scrolling:
                    return ScrollMode.Disabled;
                default:
                    return ScrollMode.Auto;
            }
        }

        private static ScrollMode ReadingModeToVerticalScrollMode(ReadingMode readingMode)
        {
            switch (readingMode)
            {
                case ReadingMode.Scrolling:
                    return ScrollMode.Auto;
                default:
                    return ScrollMode.Disabled;
            }
        }
    }
}
