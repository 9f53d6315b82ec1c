// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;

namespace Windows.UI.Xaml.Controls.Primitives
{
	/// <summary>An items control with one selected item: SelectedIndex and SelectedItem follow each other and SelectionChanged reports the change.</summary>
	public class Selector : ItemsControl
	{
		private bool _syncing;

		internal Selector()
		{
		}

		public static DependencyProperty SelectedIndexProperty { get; } = DependencyProperty.Register("SelectedIndex", typeof(int), typeof(Selector), new PropertyMetadata(-1, OnSelectedIndexChanged));
		public static DependencyProperty SelectedItemProperty { get; } = DependencyProperty.Register("SelectedItem", typeof(object), typeof(Selector), new PropertyMetadata(null, OnSelectedItemChanged));
		public static DependencyProperty SelectedValuePathProperty { get; } = DependencyProperty.Register("SelectedValuePath", typeof(string), typeof(Selector), new PropertyMetadata(string.Empty));

		public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }
		public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
		public string SelectedValuePath { get => (string)GetValue(SelectedValuePathProperty); set => SetValue(SelectedValuePathProperty, value); }

		public event SelectionChangedEventHandler SelectionChanged;

		internal override void OnItemsRegenerated()
		{
			var item = SelectedItem;
			if (item == null) return;
			var index = Items.IndexOf(item);
			if (index < 0) SelectedItem = null;
			else if (index != SelectedIndex)
			{
				_syncing = true;
				try { SelectedIndex = index; }
				finally { _syncing = false; }
			}
		}

		internal void RaiseSelectionChanged(IList<object> removed, IList<object> added)
			=> SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(removed, added) { OriginalSource = this });

		private static void OnSelectedIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var selector = (Selector)d;
			if (selector._syncing) return;
			var index = (int)e.NewValue;
			var item = index >= 0 && index < selector.Items.Count ? selector.Items[index] : null;
			selector.Sync(() => selector.SelectedItem = item, e.OldValue is int old && old >= 0 && old < selector.Items.Count ? selector.Items[old] : null, item);
		}

		private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var selector = (Selector)d;
			if (selector._syncing) return;
			selector.Sync(() => selector.SelectedIndex = selector.Items.IndexOf(e.NewValue), e.OldValue, e.NewValue);
		}

		private void Sync(Action update, object oldItem, object newItem)
		{
			_syncing = true;
			try { update(); }
			finally { _syncing = false; }
			if (Equals(oldItem, newItem)) return;
			RaiseSelectionChanged(oldItem == null ? new List<object>() : new List<object> { oldItem }, newItem == null ? new List<object>() : new List<object> { newItem });
		}
	}
}
