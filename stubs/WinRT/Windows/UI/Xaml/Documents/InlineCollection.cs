// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Windows.UI.Xaml.Documents
{
	/// <summary>The inlines of a paragraph, span or text block; adding one makes this collection's owner its parent.</summary>
	public sealed class InlineCollection : Collection<Inline>
	{
		private readonly DependencyObject _owner;

		internal InlineCollection(DependencyObject owner)
		{
			_owner = owner;
		}

		protected override void InsertItem(int index, Inline item)
		{
			if (item == null) throw new ArgumentNullException(nameof(item));
			item.Owner = _owner;
			base.InsertItem(index, item);
			TextLayout.OnChanged(_owner, item, true);
		}

		protected override void SetItem(int index, Inline item)
		{
			var old = this[index];
			old.Owner = null;
			item.Owner = _owner;
			base.SetItem(index, item);
			TextLayout.OnChanged(_owner, old, false);
			TextLayout.OnChanged(_owner, item, true);
		}

		protected override void RemoveItem(int index)
		{
			var old = this[index];
			base.RemoveItem(index);
			TextLayout.OnChanged(_owner, old, false);
			old.Owner = null;
		}

		protected override void ClearItems()
		{
			var items = this.ToList();
			base.ClearItems();
			foreach (var item in items)
			{
				TextLayout.OnChanged(_owner, item, false);
				item.Owner = null;
			}
		}
	}
}
