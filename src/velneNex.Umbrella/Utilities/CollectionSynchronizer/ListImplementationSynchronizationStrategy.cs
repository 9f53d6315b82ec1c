using System;
using System.Collections.Generic;
using System.Linq;

namespace velneNex.Umbrella.Utilities.CollectionSynchronizer
{
	/// <summary>
	/// Keeps a list of <typeparamref name="TItem"/> in step with the source, one item made by the
	/// factory for each value of the source, at the same index. Moved values keep their items.
	/// </summary>
	public class ListImplementationSynchronizationStrategy<TSource, TItem> : ICollectionSynchronizationStrategy<TSource>
	{
		private readonly List<TItem> _items;
		private readonly Func<TSource, TItem> _itemFactory;

		public ListImplementationSynchronizationStrategy(List<TItem> items, Func<TSource, TItem> itemFactory)
		{
			if (items == null)
			{
				throw new ArgumentNullException("items");
			}

			if (itemFactory == null)
			{
				throw new ArgumentNullException("itemFactory");
			}

			_items = items;
			_itemFactory = itemFactory;
		}

		public void Reset(IList<object> newValues)
		{
			_items.Clear();
			_items.AddRange(Create(newValues));
		}

		public void Add(IList<object> values, int startingIndex)
		{
			_items.InsertRange(startingIndex, Create(values));
		}

		public void Remove(int startingIndex, int itemsCount)
		{
			_items.RemoveRange(startingIndex, itemsCount);
		}

		public void Replace(IList<object> newValues, int startingIndex)
		{
			var newItems = Create(newValues);
			for (var i = 0; i < newItems.Count; i++)
			{
				_items[startingIndex + i] = newItems[i];
			}
		}

		public void Move(IList<object> values, int oldStartingIndex, int newStartingIndex)
		{
			var count = values.Count;
			var moved = _items.GetRange(oldStartingIndex, count);
			_items.RemoveRange(oldStartingIndex, count);
			_items.InsertRange(newStartingIndex, moved);
		}

		private List<TItem> Create(IEnumerable<object> values)
		{
			return values.Select(value => _itemFactory((TSource)value)).ToList();
		}
	}
}
