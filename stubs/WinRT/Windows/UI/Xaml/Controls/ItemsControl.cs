// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Windows.Foundation;
using Windows.UI.Core;
using Windows.UI.Xaml.Markup;
using Windows.UI.Xaml.Media.Animation;

namespace Windows.UI.Xaml.Controls
{
	/// <summary>
	/// Shows a list of items: Items, or ItemsSource (followed through INotifyCollectionChanged). Each item
	/// gets a container (itself when it is a UIElement, else the control's container type showing it
	/// through ItemTemplate/ItemTemplateSelector with the item as DataContext); all containers are realized.
	/// </summary>
	[ContentProperty(Name = "Items")]
	public class ItemsControl : Control
	{
		private readonly List<DependencyObject> _containers = new List<DependencyObject>();
		private INotifyCollectionChanged _observedSource;

		public ItemsControl()
		{
			Items = new ItemCollection(this);
		}

		public static DependencyProperty ItemsSourceProperty { get; } = DependencyProperty.Register("ItemsSource", typeof(object), typeof(ItemsControl), new PropertyMetadata(null, OnItemsSourceChanged));
		public static DependencyProperty ItemTemplateProperty { get; } = DependencyProperty.Register("ItemTemplate", typeof(DataTemplate), typeof(ItemsControl), new PropertyMetadata(null, OnPresentationChanged));
		public static DependencyProperty ItemTemplateSelectorProperty { get; } = DependencyProperty.Register("ItemTemplateSelector", typeof(DataTemplateSelector), typeof(ItemsControl), new PropertyMetadata(null, OnPresentationChanged));
		public static DependencyProperty ItemContainerStyleProperty { get; } = DependencyProperty.Register("ItemContainerStyle", typeof(Style), typeof(ItemsControl), new PropertyMetadata(null, OnPresentationChanged));
		public static DependencyProperty ItemContainerStyleSelectorProperty { get; } = DependencyProperty.Register("ItemContainerStyleSelector", typeof(StyleSelector), typeof(ItemsControl), new PropertyMetadata(null, OnPresentationChanged));
		public static DependencyProperty ItemsPanelProperty { get; } = DependencyProperty.Register("ItemsPanel", typeof(ItemsPanelTemplate), typeof(ItemsControl), new PropertyMetadata(null));
		public static DependencyProperty ItemContainerTransitionsProperty { get; } = DependencyProperty.Register("ItemContainerTransitions", typeof(TransitionCollection), typeof(ItemsControl), new PropertyMetadata(null));

		public object ItemsSource { get => GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
		public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
		public DataTemplateSelector ItemTemplateSelector { get => (DataTemplateSelector)GetValue(ItemTemplateSelectorProperty); set => SetValue(ItemTemplateSelectorProperty, value); }
		public Style ItemContainerStyle { get => (Style)GetValue(ItemContainerStyleProperty); set => SetValue(ItemContainerStyleProperty, value); }
		public StyleSelector ItemContainerStyleSelector { get => (StyleSelector)GetValue(ItemContainerStyleSelectorProperty); set => SetValue(ItemContainerStyleSelectorProperty, value); }
		public ItemsPanelTemplate ItemsPanel { get => (ItemsPanelTemplate)GetValue(ItemsPanelProperty); set => SetValue(ItemsPanelProperty, value); }
		public TransitionCollection ItemContainerTransitions { get => (TransitionCollection)GetValue(ItemContainerTransitionsProperty); set => SetValue(ItemContainerTransitionsProperty, value); }

		public ItemCollection Items { get; }

		public ItemContainerGenerator ItemContainerGenerator => new ItemContainerGenerator(this);

		/// <summary>The items control whose container (or items host) <paramref name="element"/> is.</summary>
		public static ItemsControl GetItemsOwner(DependencyObject element)
		{
			// The owner is found here by walking up from a container or from anything inside one;
			// the Windows Runtime method expects the items host panel.
			for (var e = element as UIElement; e != null; e = e.ParentElement as UIElement)
			{
				if (e.ParentElement is ItemsControl owner && owner._containers.Contains(e)) return owner;
			}
			return null;
		}

		public DependencyObject ContainerFromIndex(int index) => index >= 0 && index < _containers.Count ? _containers[index] : null;

		public DependencyObject ContainerFromItem(object item)
		{
			var index = Items.IndexOf(item);
			return ContainerFromIndex(index);
		}

		public int IndexFromContainer(DependencyObject container) => _containers.IndexOf(container);

		protected virtual DependencyObject GetContainerForItemOverride() => new ContentPresenter();

		protected virtual bool IsItemItsOwnContainerOverride(object item) => item is UIElement;

		protected virtual void PrepareContainerForItemOverride(DependencyObject element, object item)
		{
			var style = ItemContainerStyle ?? ItemContainerStyleSelector?.SelectStyle(item, element);
			if (style != null && element is FrameworkElement fe && fe.Style == null) fe.Style = style;
			if (element == item) return;
			var template = ItemTemplate ?? ItemTemplateSelector?.SelectTemplate(item, element);
			switch (element)
			{
				case ContentControl cc:
					cc.ContentTemplate = template;
					cc.Content = item;
					break;
				case ContentPresenter cp:
					cp.ContentTemplate = template;
					cp.Content = item;
					break;
			}
			if (element is FrameworkElement container && !(item is UIElement)) container.DataContext = item;
		}

		protected virtual void ClearContainerForItemOverride(DependencyObject element, object item)
		{
		}

		protected virtual void OnItemsChanged(object e)
		{
		}

		internal override IEnumerable<UIElement> GetChildElements()
		{
			if (TemplateRoot != null) yield return TemplateRoot;
			foreach (var container in _containers.OfType<UIElement>()) yield return container;
		}

		/// <summary>Rebuilds all containers from the current items.</summary>
		internal void RegenerateContainers()
		{
			var items = Items.ToList();
			for (var i = 0; i < _containers.Count; i++)
			{
				ClearContainerForItemOverride(_containers[i], i < items.Count ? items[i] : null);
				DetachChild(_containers[i] as UIElement);
			}
			_containers.Clear();
			foreach (var item in items)
			{
				var container = IsItemItsOwnContainerOverride(item) ? item as DependencyObject : GetContainerForItemOverride();
				_containers.Add(container);
				PrepareContainerForItemOverride(container, item);
				AttachChild(container as UIElement);
			}
			// Overrides always get null here, while the Windows Runtime passes the vector change
			// details as the argument.
			OnItemsChanged(null);
			OnItemsRegenerated();
		}

		internal virtual void OnItemsRegenerated()
		{
		}

		/// <summary>
		/// Every child, the template root included, is stacked top to bottom, and ItemsPanel and
		/// ItemContainerTransitions are never used; the Windows Runtime ItemsControl places the
		/// containers in a panel built from ItemsPanel inside its template and applies the
		/// transitions.
		/// </summary>
		protected override Size MeasureOverride(Size availableSize)
		{
			double width = 0, height = 0;
			foreach (var child in GetChildElements())
			{
				child.Measure(new Size(availableSize.Width, double.PositiveInfinity));
				width = Math.Max(width, child.DesiredSize.Width);
				height += child.DesiredSize.Height;
			}
			return new Size(width, height);
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			double y = 0;
			foreach (var child in GetChildElements())
			{
				child.Arrange(new Rect(0, y, finalSize.Width, child.DesiredSize.Height));
				y += child.DesiredSize.Height;
			}
			return finalSize;
		}

		private void ObserveSource(object source)
		{
			if (_observedSource != null) _observedSource.CollectionChanged -= OnSourceCollectionChanged;
			_observedSource = source as INotifyCollectionChanged;
			if (_observedSource != null) _observedSource.CollectionChanged += OnSourceCollectionChanged;
		}

		private void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (Dispatcher.HasThreadAccess) Items.Reload(ItemsSource);
			else Dispatcher.Post(CoreDispatcherPriority.Normal, () => Items.Reload(ItemsSource));
		}

		private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var control = (ItemsControl)d;
			control.ObserveSource(e.NewValue);
			control.Items.Reload(e.NewValue);
		}

		private static void OnPresentationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((ItemsControl)d).RegenerateContainers();
		}
	}
}
