/*
 * Implements a tab control whose Items collection of TabControlItem objects feeds a templated
 * header Selector, and whose selected item's content is shown in a ContentPresenter. Until
 * OnApplyTemplate finds both template parts, _headers and _tabPresenter stay null and the display
 * methods do nothing. After that, two-way bindings keep the Selector's SelectedIndex and
 * SelectedItem in step with the control's own properties. Each change to SelectedItem repaints the
 * presenter through DisplayNewContent. Changes to the Items collection reset the selection to the
 * first item, and the Selector's SelectionChanged is re-raised with the TabControl as sender.
 */
#region

using System;
using System.Collections.ObjectModel;
using System.Linq;
using velneNex.Umbrella.Extensions;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Markup;
using Binding = Windows.UI.Xaml.Data.Binding;

#endregion

namespace velneNex.Umbrella.Views.Controls
{
    /// <summary>
    /// XAML children go into Items, and the two TemplatePart entries name the parts OnApplyTemplate
    /// looks up.
    /// </summary>
    [ContentProperty(Name = "Items")]
    [TemplatePart(Name = _headerPartName, Type = typeof(Selector))]
    [TemplatePart(Name = _tabPresenterPartName, Type = typeof(ContentPresenter))]
    public sealed class TabControl : Control
    {
        /// <summary>
        /// The default is null; the constructor gives each instance its own collection, and every
        /// assignment runs OnItemsChanged to move the change subscription.
        /// </summary>
        public static readonly DependencyProperty ItemsProperty = DependencyProperty.Register(
            "Items", typeof(ObservableCollection<TabControlItem>), typeof(TabControl), new PropertyMetadata(null, OnItemsChanged));

        /// <summary>
        /// The default of 0 is also the value OnApplyTemplate treats as not chosen, so in that case
        /// it shows the current SelectedItem instead of pushing the index again.
        /// </summary>
        public static readonly DependencyProperty SelectedIndexProperty = DependencyProperty.Register(
            "SelectedIndex", typeof(int), typeof(TabControl), new PropertyMetadata(0, OnSelectedIndexChanged));

        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            "SelectedItem", typeof(TabControlItem), typeof(TabControl), new PropertyMetadata(null, OnSelectedItemChanged));

        public static readonly DependencyProperty ItemHeaderContainerStyleProperty = DependencyProperty.Register(
            "ItemHeaderContainerStyle", typeof(Style), typeof(TabControl), new PropertyMetadata(null));


        /// <summary>
        /// These names must match the x:Name values of the parts in the control template, because
        /// GetTemplateChild looks them up by name.
        /// </summary>
        private const string _headerPartName = "PART_Headers";
        private const string _tabPresenterPartName = "PART_TabPresenter";
        /// <summary>
        /// Both stay null until OnApplyTemplate, and that null is what the guards in the display
        /// methods test.
        /// </summary>
        private Selector _headers;
        private ContentPresenter _tabPresenter;

        /// <summary>
        /// The handler is kept so it can be detached from a replaced collection; a new lambda would
        /// be a different delegate and would not unsubscribe.
        /// </summary>
        private System.Collections.Specialized.NotifyCollectionChangedEventHandler
            _itemCollectionChangedHandler;

        public TabControl()
        {
            DefaultStyleKey = typeof (TabControl);
            Items = new ObservableCollection<TabControlItem>();
        }

        public ObservableCollection<TabControlItem> Items
        {
            get { return (ObservableCollection<TabControlItem>) GetValue(ItemsProperty); }
            set { SetValue(ItemsProperty, value); }
        }

        private static void OnItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var tabControl = d as TabControl;
            if (tabControl == null)
            {
                return;
            }

            // Detaching from the collection being replaced stops its later changes from moving
            // this control's selection.
            var oldValue = e.OldValue as ObservableCollection<TabControlItem>;
            if (oldValue != null && tabControl._itemCollectionChangedHandler != null)
            {
                oldValue.CollectionChanged -= tabControl._itemCollectionChangedHandler;
                tabControl._itemCollectionChangedHandler = null;
            }

            var newValue = e.NewValue as ObservableCollection<TabControlItem>;
            // With no collection there is nothing to select, so SelectedItem is reset through
            // DependencyProperty.UnsetValue.
            if (newValue == null)
            {
                tabControl.SetValue(SelectedItemProperty, DependencyProperty.UnsetValue);
                return;
            }

            tabControl._itemCollectionChangedHandler = (sender, args)
                => HandleItemCollectionChanged(sender, args, tabControl);
            newValue.CollectionChanged += tabControl._itemCollectionChangedHandler;
        }

        /// <summary>
        /// Every kind of change selects the first item, including an add at the end or a removal of
        /// an unselected item. For example, adding a third tab while the second is selected moves
        /// the selection back to the first.
        /// </summary>
        private static void HandleItemCollectionChanged(
            object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args, TabControl control)
        {
            var newCollection = sender as ObservableCollection<TabControlItem>;
            if (newCollection == null)
            {
                return;
            }

            if (newCollection.Any())
            {
                control.SelectedItem = newCollection.First();
                return;
            }

            // This is reached after a Clear or after the last item is removed, and it resets the
            // selection the same way as a null collection does.
            control.SetValue(SelectedItemProperty, DependencyProperty.UnsetValue);
        }

        public int SelectedIndex
        {
            get { return (int) GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }

        private static void OnSelectedIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var tabControl = d as TabControl;
            if (tabControl == null)
            {
                return;
            }

            // The new index is pushed to the header Selector, whose two-way SelectedItem binding
            // then updates SelectedItem and the displayed content.
            tabControl.DisplayNewContentByIndex();
        }

        public TabControlItem SelectedItem
        {
            get { return (TabControlItem) GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var tabControl = d as TabControl;
            if (tabControl == null)
            {
                return;
            }

            tabControl.DisplayNewContent();
        }

        public Style ItemHeaderContainerStyle
        {
            get { return (Style) GetValue(ItemHeaderContainerStyleProperty); }
            set { SetValue(ItemHeaderContainerStyleProperty, value); }
        }

        public event SelectionChangedEventHandler SelectionChanged;

        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Each part is passed through the Validation().NotNull extension, with its part name,
            // before it is used.
            _headers = (GetTemplateChild(_headerPartName) as Selector)
                .Validation()
                .NotNull(_headerPartName);
            _tabPresenter = (GetTemplateChild(_tabPresenterPartName) as ContentPresenter)
                .Validation()
                .NotNull(_tabPresenterPartName);

            // The index is read before binding, because the two-way bindings made in SetupSelector
            // may write the Selector's own values back into SelectedIndex.
            var selectedIndex = SelectedIndex;

            SetupSelector();

            // A non-zero index, such as 2 set in XAML, is written back so it reaches the Selector
            // after binding. With 0, the current SelectedItem is displayed directly.
            if (selectedIndex != 0)
            {
                SelectedIndex = selectedIndex;
            }
            else
            {
                DisplayNewContent();
            }
        }

        private void SetupSelector()
        {
            // Header items come from Items through FromTabControlItemsToFilteredListConverter, so
            // SelectedIndex counts positions in the converted list rather than in Items.
            _headers.SetBinding(ItemsControl.ItemsSourceProperty, new global::Windows.UI.Xaml.Data.Binding
            {
                Source = this,
                Path = new PropertyPath("Items"),
                Converter = new FromTabControlItemsToFilteredListConverter()
            });
            // Both selection bindings are two-way, so picking a header writes SelectedIndex and
            // SelectedItem, and their change callbacks update the presenter.
            _headers.SetBinding(Selector.SelectedIndexProperty, new global::Windows.UI.Xaml.Data.Binding
            {
                Source = this,
                Path = new PropertyPath("SelectedIndex"),
                Mode = BindingMode.TwoWay
            });
            _headers.SetBinding(Selector.SelectedItemProperty, new global::Windows.UI.Xaml.Data.Binding
            {
                Source = this,
                Path = new PropertyPath("SelectedItem"),
                Mode = BindingMode.TwoWay
            });
            _headers.SetBinding(ItemsControl.ItemContainerStyleProperty, new global::Windows.UI.Xaml.Data.Binding
            {
                Source = this,
                Path = new PropertyPath("ItemHeaderContainerStyle")
            });

            _headers.SelectionChanged += FireSelectionChanged;
        }

        private void FireSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Nothing is raised without subscribers; the args are rebuilt so listeners see the
            // same added and removed items with this control as sender.
            if (SelectionChanged != null)
            {
                SelectionChanged(this, new SelectionChangedEventArgs(e.AddedItems, e.RemovedItems));
            }
        }

        /// <summary>
        /// Does nothing until the template is applied; with no item selected the presenter is cleared.
        /// </summary>
        private void DisplayNewContent()
        {
            if (_tabPresenter == null)
            {
                return;
            }

            if (SelectedItem == null)
            {
                _tabPresenter.Content = null;
                _tabPresenter.ContentTemplate = null;
                return;
            }

            // An item with no Content, such as one declared only with a template as its XAML
            // child, renders its ContentTemplate against the TabControl's DataContext.
            _tabPresenter.Content = SelectedItem.Content ?? DataContext;
            _tabPresenter.ContentTemplate = SelectedItem.ContentTemplate;
        }

        private void DisplayNewContentByIndex()
        {
            // A set _tabPresenter means OnApplyTemplate has run, so _headers is set as well.
            if (_tabPresenter == null)
            {
                return;
            }

            _headers.SelectedIndex = SelectedIndex;
        }
    }

    /// <summary>
    /// Holds one tab's header and content as dependency properties. Its XAML child becomes
    /// ContentTemplate, and TabControl.DisplayNewContent reads Content and ContentTemplate from it.
    /// </summary>
    [ContentProperty(Name = "ContentTemplate")]
    public class TabControlItem : DependencyObject
    {
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register(
            "Content", typeof(object), typeof(TabControlItem), new PropertyMetadata(null));

        public static readonly DependencyProperty ContentTemplateProperty = DependencyProperty.Register(
            "ContentTemplate", typeof(DataTemplate), typeof(TabControlItem), new PropertyMetadata(null));

        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            "Header", typeof (object), typeof (TabControlItem), new PropertyMetadata(null));

        public static readonly DependencyProperty HeaderTemplateProperty = DependencyProperty.Register(
            "HeaderTemplate", typeof(DataTemplate), typeof(TabControlItem), new PropertyMetadata(null));

        public static readonly DependencyProperty VisibilityProperty = DependencyProperty.Register(
            "Visibility", typeof(Visibility), typeof(TabControlItem), new PropertyMetadata(Visibility.Visible));


        public object Content
        {
            get { return GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }

        public DataTemplate ContentTemplate
        {
            get { return (DataTemplate) GetValue(ContentTemplateProperty); }
            set { SetValue(ContentTemplateProperty, value); }
        }

        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public DataTemplate HeaderTemplate
        {
            get { return (DataTemplate) GetValue(HeaderTemplateProperty); }
            set { SetValue(HeaderTemplateProperty, value); }
        }

        public Visibility Visibility
        {
            get { return (Visibility) GetValue(VisibilityProperty); }
            set { SetValue(VisibilityProperty, value); }
        }
    }
}
