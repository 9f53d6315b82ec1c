// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.UI.Xaml.Controls.Primitives;

namespace Windows.UI.Xaml.Controls
{
	/// <summary>A selectable list with multiple selection, item clicks and reordering switches.</summary>
	public class ListViewBase : Selector
	{
		internal ListViewBase()
		{
		}

		public static DependencyProperty SelectionModeProperty { get; } = DependencyProperty.Register("SelectionMode", typeof(ListViewSelectionMode), typeof(ListViewBase), new PropertyMetadata(ListViewSelectionMode.Single));
		public static DependencyProperty IsItemClickEnabledProperty { get; } = DependencyProperty.Register("IsItemClickEnabled", typeof(bool), typeof(ListViewBase), new PropertyMetadata(false));
		public static DependencyProperty ReorderModeProperty { get; } = DependencyProperty.Register("ReorderMode", typeof(ListViewReorderMode), typeof(ListViewBase), new PropertyMetadata(ListViewReorderMode.Disabled));
		public static DependencyProperty HeaderProperty { get; } = DependencyProperty.Register("Header", typeof(object), typeof(ListViewBase), new PropertyMetadata(null));
		public static DependencyProperty FooterProperty { get; } = DependencyProperty.Register("Footer", typeof(object), typeof(ListViewBase), new PropertyMetadata(null));

		public ListViewSelectionMode SelectionMode { get => (ListViewSelectionMode)GetValue(SelectionModeProperty); set => SetValue(SelectionModeProperty, value); }
		public bool IsItemClickEnabled { get => (bool)GetValue(IsItemClickEnabledProperty); set => SetValue(IsItemClickEnabledProperty, value); }
		public ListViewReorderMode ReorderMode { get => (ListViewReorderMode)GetValue(ReorderModeProperty); set => SetValue(ReorderModeProperty, value); }
		public object Header { get => GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }
		public object Footer { get => GetValue(FooterProperty); set => SetValue(FooterProperty, value); }

		/// <summary>The items selected (in multiple selection), the selected item otherwise.</summary>
		public IList<object> SelectedItems { get; } = new List<object>();

		/// <summary>
		/// Does nothing in this stub, unlike the real ListViewBase, which scrolls the list until
		/// the given item is in view.
		/// </summary>
		public void ScrollIntoView(object item)
		{
		}
	}
}
