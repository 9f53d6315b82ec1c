/*
 * Wraps a RichTextBlock's context-menu and selection events as observables. Notifications are
 * scheduled on the block's own dispatcher scheduler. The context-menu stream carries the cursor
 * position, and the selection stream only signals that a change happened.
 */
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Extensions;
using System.Reactive.Linq;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace ApplicationFramework.Extensions
{
    public static class RichTextBlockExtensions
    {
        /// <summary>
        /// isHandled defaults to false, so a caller must pass true to mark the event handled.
        /// </summary>
        public static System.IObservable<Point> ObserveContextMenuOpening(this RichTextBlock richTextBlock, bool isHandled = false)
        {
            return System.Reactive.Linq.Observable
                .FromEventPattern<ContextMenuOpeningEventHandler, ContextMenuEventArgs>(
                    h => richTextBlock.ContextMenuOpening += h,
                    h => richTextBlock.ContextMenuOpening -= h,
                    richTextBlock.GetDispatcherScheduler())
                .Select(ep =>
                        {
                            // Handled is written on every event, even when false, rather than
                            // being left as it was.
                            ep.EventArgs.Handled = isHandled;

                            // The position is built from CursorLeft and CursorTop in the event
                            // args.
                            return new Point(
                                ep.EventArgs.CursorLeft,
                                ep.EventArgs.CursorTop);
                        });
        }

        /// <summary>
        /// Each SelectionChanged becomes a Unit with no selection data, so subscribers must read
        /// the selection themselves.
        /// </summary>
        public static System.IObservable<System.Reactive.Unit> ObserveSelectionChanged(this RichTextBlock richTextBlock)
        {
            return System.Reactive.Linq.Observable
                .FromEventPattern<RoutedEventHandler, RoutedEventArgs>(
                    h => richTextBlock.SelectionChanged += h,
                    h => richTextBlock.SelectionChanged -= h,
                    richTextBlock.GetDispatcherScheduler())
                .SelectUnit();
        }
    }
}
