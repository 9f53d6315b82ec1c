// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Windows.Foundation.Collections;

namespace Windows.UI.Xaml.Controls
{
	/// <summary>The items of an <see cref="ItemsControl"/>: its own list, or a read-only view of ItemsSource.</summary>
	public sealed class ItemCollection : IObservableVector<object>
	{
		private readonly ItemsControl _owner;
		private readonly List<object> _items = new List<object>();
		private bool _fromSource;

		internal ItemCollection(ItemsControl owner)
		{
			_owner = owner;
		}

		public event VectorChangedEventHandler<object> VectorChanged;

		public int Count => _items.Count;

		public bool IsReadOnly => _fromSource;

		public object this[int index]
		{
			get => _items[index];
			set
			{
				CheckWritable();
				_items[index] = value;
				Changed(CollectionChange.ItemChanged, (uint)index);
			}
		}

		public void Add(object item)
		{
			CheckWritable();
			_items.Add(item);
			Changed(CollectionChange.ItemInserted, (uint)(_items.Count - 1));
		}

		public void Insert(int index, object item)
		{
			CheckWritable();
			_items.Insert(index, item);
			Changed(CollectionChange.ItemInserted, (uint)index);
		}

		public bool Remove(object item)
		{
			CheckWritable();
			var index = _items.IndexOf(item);
			if (index < 0) return false;
			RemoveAt(index);
			return true;
		}

		public void RemoveAt(int index)
		{
			CheckWritable();
			_items.RemoveAt(index);
			Changed(CollectionChange.ItemRemoved, (uint)index);
		}

		public void Clear()
		{
			CheckWritable();
			_items.Clear();
			Changed(CollectionChange.Reset, 0);
		}

		public int IndexOf(object item) => _items.IndexOf(item);

		public bool Contains(object item) => _items.Contains(item);

		public void CopyTo(object[] array, int arrayIndex) => _items.CopyTo(array, arrayIndex);

		public IEnumerator<object> GetEnumerator() => _items.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

		internal void Reload(object source)
		{
			_fromSource = source != null;
			_items.Clear();
			if (source is IEnumerable enumerable)
			{
				foreach (var item in enumerable) _items.Add(item);
			}
			// Any source change rebuilds the whole list and raises one Reset here; the Windows
			// Runtime ItemCollection reports single inserts and removals with their index.
			Changed(CollectionChange.Reset, 0);
		}

		private void CheckWritable()
		{
			if (_fromSource) throw new InvalidOperationException("Items cannot be changed while ItemsSource is set.");
		}

		private void Changed(CollectionChange change, uint index)
		{
			_owner.RegenerateContainers();
			VectorChanged?.Invoke(this, new VectorChangedEventArgs(change, index));
		}
	}
}
