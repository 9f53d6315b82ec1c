/*
 * Attached properties that show a ListViewBase only the first part of a collection, depending on
 * the page state. The full collection is set through the attached ItemsSource rather than on the
 * list directly. When either it or CurrentPageState changes, the collection is copied into an
 * array. The list's real ItemsSource is then set to the first 2 items, the first 4 items or all of
 * them. Both callbacks end in UpdateItemsSource, so the two properties may be set in either order.
 */
using System.Linq;
using Windows.UI.Xaml;
using Solridex.Presentation.Layout;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Media;

namespace ApplicationFramework.Behaviors
{
    public static class MaxItemsListViewBaseBehavior
    {
        /// <summary>
        /// With the LandscapeMinSnap default, a source that is bound before any state is set shows
        /// at most 2 items.
        /// </summary>
        public static readonly DependencyProperty CurrentPageStateProperty =
            DependencyProperty.RegisterAttached("CurrentPageState", typeof(PageState), typeof(MaxItemsListViewBaseBehavior),
                new PropertyMetadata(PageState.LandscapeMinSnap, OnCurrentPageStateChanged));

        public static PageState GetCurrentPageState(DependencyObject obj)
        {
            return (PageState)obj.GetValue(CurrentPageStateProperty);
        }

        public static void SetCurrentPageState(DependencyObject obj, PageState value)
        {
            obj.SetValue(CurrentPageStateProperty, value);
        }

        /// <summary>
        /// Keeps the full collection, so a later page state can show more items again than the
        /// current cap allowed.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.RegisterAttached("ItemsSource", typeof(object), typeof(MaxItemsListViewBaseBehavior),
                new PropertyMetadata(null, OnItemsSourceChanged));

        public static object GetItemsSource(DependencyObject obj)
        {
            return (object)obj.GetValue(ItemsSourceProperty);
        }

        public static void SetItemsSource(DependencyObject obj, object value)
        {
            obj.SetValue(ItemsSourceProperty, value);
        }

        private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var listView = d as ListViewBase;
            // The value is copied into an object[], so a list or any other collection is accepted
            // here.
            if(e.NewValue != null && listView != null)
                UpdateItemsSource(((System.Collections.IEnumerable)e.NewValue).Cast<object>().ToArray(), GetCurrentPageState(d), listView);
        }

        private static void OnCurrentPageStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The stored full source is read back here, not the list's trimmed ItemsSource.
            var currentItemsSourceProperty = GetItemsSource(d);
            var listView = d as ListViewBase;
            // A source that is not an array is copied into an object[] before it is passed on.
            if (listView != null && currentItemsSourceProperty != null && e.NewValue != null)
                UpdateItemsSource(((System.Collections.IEnumerable)currentItemsSourceProperty).Cast<object>().ToArray(), (PageState) e.NewValue, listView);
        }

        private static void UpdateItemsSource(object[] itemsSource, PageState pageState, ListViewBase listView)
        {
            // Landscape snap flags are checked first, so a state that also carries portrait flags
            // still shows 2 items.
            if (pageState.HasFlag(PageState.LandscapeMinSnap) || pageState.HasFlag(PageState.LandscapeMaxSnap))
            {
                // Take works over the array snapshot, so later changes to the bound collection are
                // not seen until one of the properties changes again.
                listView.ItemsSource = itemsSource.Take(2);
            }
            else if(pageState.HasFlag(PageState.PortraitMaxSnap) && pageState.HasFlag(PageState.Horizontal) || pageState.HasFlag(PageState.PortraitMinSnap) && pageState.HasFlag(PageState.Vertical))
            {
                // && binds tighter than ||, so this is (PortraitMaxSnap and Horizontal) or
                // (PortraitMinSnap and Vertical).
                listView.ItemsSource = itemsSource.Take(4);
            }
            else
            {
                listView.ItemsSource = itemsSource;
            }
        }
    }

}
