/*
 * Exposes an attached ItemsSource property for list controls that shows the bound value as grouped
 * data. On each change, a new Builder wraps the value in a CollectionViewSource with
 * IsSourceGrouped set and assigns its View to the control's ItemsSource. Setting null clears the
 * control's items.
 */
#region -   Using Directives   -

using System.Diagnostics.CodeAnalysis;

using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;

#endregion

namespace velneNex.Umbrella.Views.WinRT.Behaviors
{
    public class GroupedCollectionBehavior
    {
        /// <summary>
        /// The change callback casts the target to ListViewBase, so the property only works on list
        /// and grid views.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.RegisterAttached("ItemsSource", typeof(object), typeof(GroupedCollectionBehavior), new PropertyMetadata(null, (d, e) => new Builder((ListViewBase)d).UpdateSource()));

        public static object GetItemsSource(ListViewBase depobject)
        {
            return depobject.GetValue(ItemsSourceProperty);
        }

        public static void SetItemsSource(ListViewBase depobject, object text)
        {
            depobject.SetValue(ItemsSourceProperty, text);
        }

        /// <summary>
        /// Created fresh on every change and holds no state beyond the target control.
        /// </summary>
        private class Builder
        {
            private readonly ListViewBase _listViewBase;

            public Builder(ListViewBase d)
            {
                _listViewBase = d;
            }

            public void UpdateSource()
            {
                if (GetItemsSource(_listViewBase) == null)
                {
                    _listViewBase.ItemsSource = null;
                    return;
                }

                // With IsSourceGrouped set, every item of the source must itself be a collection
                // forming one group.
                var collectionViewSource = new CollectionViewSource
                                           {
                                               Source = GetItemsSource(_listViewBase), IsSourceGrouped = true
                                           };

                _listViewBase.ItemsSource = collectionViewSource.View;
            }
        }
    }
}
