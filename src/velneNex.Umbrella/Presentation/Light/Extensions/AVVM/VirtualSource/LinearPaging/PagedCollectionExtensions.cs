/*
 * Removal helpers for a paged collection: one removes every item matching a given one, and the
 * others move an item to the front by deleting its matches before inserting it at index 0.
 */
using System;
using System.Collections.Generic;

namespace velneNex.Umbrella.Presentation.Light.Extensions.AVVM.VirtualSource.LinearPaging
{
	public static class PagedCollectionExtensions
	{
		public static int RemoveAll<TItem>(this
			IPagedCollection<TItem> pagedCollection, TItem itemToRemove,
			IEqualityComparer<TItem> comparer)
		{
			return pagedCollection.RemoveAll(item => comparer.Equals(itemToRemove, item));
		}

		public static void RemoveExistingAndInsert<TItem>(this IPagedCollection<TItem> pagedCollection, TItem itemToInsert, IEqualityComparer<TItem> comparer)
		{
			// Removing first keeps the item from appearing twice. For example, an item already at
			// index 5 ends up only at index 0.
			pagedCollection.RemoveAll(itemToInsert, comparer);
			pagedCollection.Insert(0, itemToInsert);
		}

		public static void RemoveExistingAndInsert<TItem>(this IPagedCollection<TItem> pagedCollection, TItem itemToInsert, Func<TItem, TItem, bool> matchPredicate)
		{
			// The predicate gets the collection item first and the inserted item second, which is
			// the reverse of the argument order in the comparer-based RemoveAll above.
			pagedCollection.RemoveAll(item => matchPredicate(item, itemToInsert));
			pagedCollection.Insert(0, itemToInsert);
		}
	}
}
