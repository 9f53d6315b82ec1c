// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Windows.UI.Xaml.Documents
{
	public sealed class BlockCollection : Collection<Block>
	{
		private readonly DependencyObject _owner;

		internal BlockCollection(DependencyObject owner)
		{
			_owner = owner;
		}

		protected override void InsertItem(int index, Block item)
		{
			if (item == null) throw new ArgumentNullException(nameof(item));
			item.Owner = _owner;
			base.InsertItem(index, item);
			TextLayout.OnChanged(_owner, item, true);
		}

		protected override void SetItem(int index, Block item)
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
