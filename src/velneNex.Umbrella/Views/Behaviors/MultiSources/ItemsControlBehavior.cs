/*
 * Provides the ItemsSources attached property for an ItemsControl. Setting it passes the previous
 * value to TryDispose and hands the new ItemsSourceCollection to Attach together with the control,
 * so the collection drives the control from then on.
 */
namespace velneNex.Umbrella.Views.Behaviors.MultiSources
{
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;

    using Extensions;
    using velneNex.Umbrella.Extensions;

    public class ItemsControlBehavior
    {
        public static readonly DependencyProperty ItemsSourcesProperty
            = DependencyProperty.RegisterAttached(
                    "ItemsSources", typeof(ItemsSourceCollection), 
                    typeof(ItemsControlBehavior), new PropertyMetadata(null, OnItemsSourceCollectionChanged));

        public static ItemsSourceCollection GetItemsSources(ItemsControl itemsControl)
        {
            return itemsControl.GetValue<ItemsSourceCollection>(ItemsSourcesProperty);
        }

        public static void SetItemsSources(ItemsControl itemsControl, ItemsSourceCollection collection)
        {
            itemsControl.SetValue(ItemsSourcesProperty, collection);
        }

        private static void OnItemsSourceCollectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The old value is handled first, before the new collection attaches to the same
            // control.
            e.OldValue.TryDispose();

            e.NewValue.Maybe<ItemsSourceCollection>(collection =>
                {
                    // d goes through an as-cast, so Attach receives null when the property is set
                    // on something other than an ItemsControl.
                    collection.Attach(d as ItemsControl);
                });
        }
    }
}
