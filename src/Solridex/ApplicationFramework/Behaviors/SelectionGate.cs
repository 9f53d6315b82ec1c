namespace ApplicationFramework.Behaviors
{
    using velneNex.Umbrella.Extensions;

    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls.Primitives;
    using Windows.UI.Xaml.Data;

    /// <summary>
    /// Attached properties that hold a wanted SelectedIndex or SelectedItem until the items exist,
    /// then apply it. This keeps the selection when items arrive after the selection was set.
    /// </summary>
    public static class SelectionGate
    {
        // Using a DependencyProperty as the backing store for ItemsSource.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.RegisterAttached(
            "ItemsSource",
            typeof(object),
            typeof(SelectionGate),
            new PropertyMetadata(null, OnItemsSourceChanged));

        // Using a DependencyProperty as the backing store for SelectedIndex.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SelectedIndexProperty = DependencyProperty.RegisterAttached(
            "SelectedIndex",
            typeof(int),
            typeof(SelectionGate),
            new PropertyMetadata(-1, OnSelectedIndexChanged));

        // Using a DependencyProperty as the backing store for InnerSelectedIndex.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty InnerSelectedIndexProperty = DependencyProperty.RegisterAttached(
            "InnerSelectedIndex",
            typeof(int),
            typeof(SelectionGate),
            new PropertyMetadata(-1, OnInnerSelectedIndexChanged));

        // Using a DependencyProperty as the backing store for SelectedItem.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.RegisterAttached(
            "SelectedItem",
            typeof(object),
            typeof(SelectionGate),
            new PropertyMetadata(null, OnSelectedItemChanged));

        // Using a DependencyProperty as the backing store for InnerSelectedItem.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty InnerSelectedItemProperty = DependencyProperty.RegisterAttached(
            "InnerSelectedItem",
            typeof(object),
            typeof(SelectionGate),
            new PropertyMetadata(null, OnInnerSelectedItemChanged));

        public static object GetItemsSource(Selector selector)
        {
            return selector.GetValue(ItemsSourceProperty);
        }

        public static void SetItemsSource(Selector selector, object value)
        {
            selector.SetValue(ItemsSourceProperty, value);
        }

        private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as Selector).Maybe(selector =>
            {
                // The items are assigned before the selection is restored, so the index or item
                // can resolve against them.
                var selIndex = GetSelectedIndex(selector);
                var selItem = GetSelectedItem(selector);
                selector.ItemsSource = e.NewValue;

                if (e.NewValue != null)
                {

                    // A stored index takes priority over a stored item. The item is used only when
                    // the index is -1.
                    if (selIndex != -1)
                    {
                        selector.SelectedIndex = selIndex;
                    }
                    else if (selItem != null)
                    {
                        selector.SelectedItem = selItem;
                    }

                    // Create bindings.  Seems hacky, but can't find a better way in UWP (using SelectorExtensions in WP8 to create overflow menus)
                    selector.SetBinding(
                        InnerSelectedIndexProperty,
                        new Binding
                        {
                            Source = selector,
                            Path = new PropertyPath("SelectedIndex"),
                            Mode = BindingMode.OneWay
                        });

                    // One-way bindings mirror the selector's own selection back into the inner
                    // properties. Their change handlers then copy it to the public ones.
                    selector.SetBinding(
                        InnerSelectedItemProperty,
                        new Binding
                        {
                            Source = selector,
                            Path = new PropertyPath("SelectedItem"),
                            Mode = BindingMode.OneWay
                        });
                }
                else
                {
                    // Unset any bindings when the items source is changed to null.
                    selector.ClearValue(InnerSelectedIndexProperty);
                    selector.ClearValue(InnerSelectedItemProperty);
                    // Clearing the items also clears the selection. The stored attached values are
                    // kept for the next items source.
                    selector.SelectedIndex = -1;
                    SetSelectedIndex(selector, selIndex);
                    SetSelectedItem(selector, selItem);
                }
            });
        }

        public static int GetSelectedIndex(Selector selector)
        {
            return (int)selector.GetValue(SelectedIndexProperty);
        }

        public static void SetSelectedIndex(Selector selector, int value)
        {
            selector.SetValue(SelectedIndexProperty, value);
        }

        private static void OnSelectedIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as Selector).Maybe(selector =>
            {
                var selIndex = (int)e.NewValue;

                // Only set the value if it is contained in the collection of items.
                if (selector.Items?.Count > selIndex)
                {
                    selector.SelectedIndex = selIndex;
                }
            });
        }

        private static int GetInnerSelectedIndex(DependencyObject obj)
        {
            return (int)obj.GetValue(InnerSelectedIndexProperty);
        }

        private static void SetInnerSelectedIndex(DependencyObject obj, int value)
        {
            obj.SetValue(InnerSelectedIndexProperty, value);
        }

        private static void OnInnerSelectedIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // A value that already matches the stored index is not copied back.
            if ((int)e.NewValue != (int)d.GetValue(SelectedIndexProperty))
            {
                (d as Selector).Maybe(selector => SetSelectedIndex(selector, (int)e.NewValue));
            }
        }

        public static object GetSelectedItem(Selector selector)
        {
            return selector.GetValue(SelectedItemProperty);
        }

        public static void SetSelectedItem(Selector selector, object value)
        {
            selector.SetValue(SelectedItemProperty, value);
        }

        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as Selector).Maybe(selector =>
            {
                // Without items the wanted item is only stored. OnItemsSourceChanged applies it
                // later.
                if (selector.ItemsSource != null)
                {
                    selector.SelectedItem = e.NewValue;
                }
            });
        }

        private static object GetInnerSelectedItem(DependencyObject obj)
        {
            return obj.GetValue(InnerSelectedItemProperty);
        }

        private static void SetInnerSelectedItem(DependencyObject obj, object value)
        {
            obj.SetValue(InnerSelectedItemProperty, value);
        }

        private static void OnInnerSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // A value that already matches the stored item is skipped, as for the index. Other
            // changes, including to null, are copied back.
            if (!Equals(e.NewValue, d.GetValue(SelectedItemProperty)))
            {
                (d as Selector).Maybe(selector => SetSelectedItem(selector, e.NewValue));
            }
        }
    }
}
