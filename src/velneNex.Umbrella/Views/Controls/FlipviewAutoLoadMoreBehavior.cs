/*
 * Attached properties that page an IAsyncPagingCollectionView in both directions as a FlipView's
 * selection moves. Setting RemainingItems attaches a Loaded handler, which replaces the
 * ItemsSource with the viewer's OriginalCollection and selects StartItemIndex. Until the FlipView
 * unloads, each SelectedIndex change then checks the distance to either end and requests the next
 * or the previous page.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive.Linq;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.AVVM.Paging;
using velneNex.Umbrella.Views.Extensions;
using LogExtensions = velneNex.Umbrella.Logging.LogExtensions;

namespace velneNex.Umbrella.Views.Controls
{
    public class FlipviewAutoLoadMoreBehavior
    {
        /// <summary>
        /// Number of items from either end of the loaded range at which a page request is made.
        /// </summary>
        public static readonly DependencyProperty RemainingItemsProperty =
            DependencyProperty.RegisterAttached("RemainingItems", typeof (int), typeof (FlipviewAutoLoadMoreBehavior),
                                                new PropertyMetadataHelper(OnRemainingItemsChanged));

        /// <summary>
        /// Index selected when the FlipView loads; default 0.
        /// </summary>
        public static readonly DependencyProperty StartItemIndexProperty =
            DependencyProperty.RegisterAttached
                ("StartItemIndex", typeof (int), typeof (FlipviewAutoLoadMoreBehavior), new PropertyMetadata(0));

        public static int GetRemainingItems(FlipView obj)
        {
            return (int) obj.GetValue(RemainingItemsProperty);
        }

        public static void SetRemainingItems(FlipView obj, int value)
        {
            obj.SetValue(RemainingItemsProperty, value);
        }

        /// <summary>
        /// Only attaches the Loaded handler; paging starts when the FlipView loads.
        /// </summary>
        private static void OnRemainingItemsChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var flipView = sender as FlipView;
            if (flipView != null)
            {
                flipView.Loaded += flipView_Loaded;
            }
        }

        public static int GetStartItemIndex(FlipView obj)
        {
            return (int) obj.GetValue(StartItemIndexProperty);
        }

        public static void SetStartItemIndex(FlipView obj, int value)
        {
            obj.SetValue(StartItemIndexProperty, value);
        }

        /// <summary>
        /// Requires the DataContext to be a DataContextValue whose Data implements
        /// IAsyncPagingCollectionView.
        /// </summary>
        private static void flipView_Loaded(object sender, RoutedEventArgs e)
        {
            FlipView flipView = sender as FlipView;
            var viewer = (flipView.DataContext as DataContextValue).Data as IAsyncPagingCollectionView;
            flipView.ItemsSource = viewer.OriginalCollection;
            flipView.SelectedIndex = GetStartItemIndex(flipView);

            // Selection changes to -1 (nothing selected) are ignored.
            DependencyPropertyObserver<FlipView, double>.Observe(flipView, "SelectedIndex")
                .SelectUnit()
                .TakeUntil(flipView.ObserveUnloaded())
                .Where((a, i) => flipView.SelectedIndex != -1)
                .Subscribe(_ =>
                    {
                        var log = LogExtensionPoint.Log(typeof (FlipviewAutoLoadMoreBehavior));

                        // Example: 50 items, SelectedIndex 47 and RemainingItems 3 give 3 <= 3, so
                        // the next page is requested; otherwise, with FirstLoadedItemIndex 20 and
                        // SelectedIndex 22, 2 <= 3 requests the previous page, which is skipped
                        // when FirstLoadedItemIndex is 0.
                        if ((flipView.ItemsSource as IEnumerable<object>).Count() - flipView.SelectedIndex <= GetRemainingItems(flipView))
                        {
                            if (log.IsDebugEnabled) log.DebugFormat("Reached of FlipView ItemsSource end");
                            if (viewer != null) viewer.GetNextPage();
                        }
                        else if (viewer.FirstLoadedItemIndex > 0 && flipView.SelectedIndex - viewer.FirstLoadedItemIndex <= GetRemainingItems(flipView))
                        {
                            if (log.IsDebugEnabled) log.DebugFormat("Reached of FlipView ItemsSource start");
                            if (viewer != null) viewer.GetPreviousPage();
                        }
                    }, ex => LogExtensionPoint.Log<FlipView>(flipView).Error("flipView_Loaded", ex));
        }
    }
}
