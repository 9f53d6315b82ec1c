/*
 * Keeps a list of wrappers that mirrors a source collection, plus the subset currently shown and
 * an observable View of their values. SetSource attaches a synchronizer whose strategy applies
 * each source change to the wrapper list. Before every change, the affected items are taken out of
 * view; after it, whichever items then sit at those indexes are put back. Items added to view wait
 * in a queue until RetreiveItemsRecentlyAddedInView hands them over, and two subjects report raw
 * source changes and changes outside the view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Utilities.CollectionSynchronizer;
using Windows.Foundation.Collections;

namespace velneNex.Umbrella.Views.Controls.VirtualizingPanel
{
    public class VirtualizingCollection : IDisposable
    {
		private readonly Subject<Unit> _nonVisibleItemsChanged = new Subject<Unit>();
		private readonly Subject<IVectorChangedEventArgs> _itemsChanged = new Subject<IVectorChangedEventArgs>();
		private readonly SerialDisposable _synchronizationSubscription = new SerialDisposable();
	    private readonly List<VirtualizedItem> _items = new List<VirtualizedItem>();
		private readonly List<VirtualizedItem> _itemsInView = new List<VirtualizedItem>();
		private readonly ObservableCollection<object> _view = new ObservableCollection<object>();

		public ObservableCollection<object> View { get { return _view; } }

		public IReadOnlyList<VirtualizedItem> Items { get; private set; }

		public IReadOnlyList<VirtualizedItem> ItemsInView { get; private set; }

		public IObservable<Unit> ObserveNonVisibleItemsChanged { get { return _nonVisibleItemsChanged; } }

		public IObservable<IVectorChangedEventArgs> ObserveItemsChanged { get { return _itemsChanged; } }

		/// <summary>
		/// Items added to view since the last RetreiveItemsRecentlyAddedInView call; on retrieval
		/// the list is swapped out rather than cleared.
		/// </summary>
		private List<VirtualizedItem> _itemsToResolveContainer = new List<VirtualizedItem>();

		public VirtualizingCollection()
		{
			// Read-only wrappers over the live lists, so they reflect later changes without being
			// rebuilt.
			Items = new ReadOnlyCollection<VirtualizedItem>(_items);
			ItemsInView = new ReadOnlyCollection<VirtualizedItem>(_itemsInView);
		}

		internal void SetSource(IEnumerable<object> source)
		{
			// Disposes the previous synchronizer and subscription before the new ones are built,
			// so the old source stops editing _items.
			_synchronizationSubscription.Disposable = null;

			var synchronizer = new CollectionSynchronizer<object>(source, new SynchronizationStrategy(this));
			var subscriptions = new CompositeDisposable { synchronizer };
			subscriptions.Add(source
				.ObserveVectorChanged()
				.Do(i => _itemsChanged.OnNext(i))
				.Subscribe(_ => { }, e => this.Log().Error("ItemsChanged subscription failed", e))
			);
			_synchronizationSubscription.Disposable = subscriptions;
			_nonVisibleItemsChanged.OnNext();
			// A Reset lets observers rebuild from the new source.
			_itemsChanged.OnNext(new VectorChangedEventArgs(CollectionChange.Reset, 0));
		}

	    internal IEnumerable<VirtualizedItem> RetreiveItemsRecentlyAddedInView()
	    {
		    // Returns the pending list and starts a fresh one, so each addition is reported once.
		    var previous = _itemsToResolveContainer;
			_itemsToResolveContainer = new List<VirtualizedItem>();

		    return previous;
	    }

		internal void AddToView(VirtualizedItem item)
	    {
			// Keeps the view free of duplicates; Contains is a linear scan.
			if(_itemsInView.Contains(item))
				return;

			_itemsInView.Add(item);
			_view.Add(item.Value);
			_itemsToResolveContainer.Add(item);
	    }

		internal bool RemoveFromView(VirtualizedItem item)
	    {
		    // The container is cleared even when the item was not in view.
		    item.Container = null;
			var removed = _itemsInView.Remove(item);
			if(removed)
			{
				_view.Remove(item.Value);
				// Also dropped from the pending list, so an item already out of view is not
				// returned.
				_itemsToResolveContainer.Remove(item);
			}

			return removed;
	    }

	    public void Dispose()
		{
			_synchronizationSubscription.Dispose();
			_nonVisibleItemsChanged.Dispose();
			_itemsChanged.Dispose();
		}

	    private class SynchronizationStrategy : ICollectionSynchronizationStrategy<object>
	    {
		    private readonly VirtualizingCollection _collection;
			private readonly ListImplementationSynchronizationStrategy<object, VirtualizedItem> _innerStrategy;

		    public SynchronizationStrategy(VirtualizingCollection collection)
		    {
			    _collection = collection;
				// Edits _items directly, wrapping each new value in a VirtualizedItem.
				_innerStrategy = new ListImplementationSynchronizationStrategy<object, VirtualizedItem>(_collection._items, item => new VirtualizedItem(item));
		    }

		    public void Reset(IList<object> newValues)
		    {
			    // The count spans both the old and new lengths, and EditItems clamps it to the
			    // current count, so every shown item leaves view. Example: with 5 items and 2 new
			    // values, indexes 0 to 4 are checked, and afterwards only 0 and 1 can return.
			    using(EditItems(fromIndex: 0, count: Math.Max(newValues.Count, _collection._items.Count)))
				{
					_innerStrategy.Reset(newValues);
				}
		    }

		    public void Add(IList<object> values, int startingIndex)
			{
				// A count of 0 takes nothing out of view, so the edit only raises the non-visible
				// change.
				using(EditItems(startingIndex, 0))
				{
					_innerStrategy.Add(values, startingIndex);
				}
			}

		    public void Remove(int startingIndex, int itemsCount)
			{
				using(EditItems(startingIndex, itemsCount))
				{
					_innerStrategy.Remove(startingIndex, itemsCount);
				}
			}

			public void Replace(IList<object> newValues, int startingIndex)
			{
				using(EditItems(startingIndex, newValues.Count))
				{
					_innerStrategy.Replace(newValues, startingIndex);
				}
			}

			public void Move(IList<object> values, int oldStartingIndex, int newStartingIndex)
			{
				var count = values.Count;

				// Reset the items from the min index onward to ensure consistent state
				if (oldStartingIndex < newStartingIndex + count ||
					oldStartingIndex + count > newStartingIndex)
				{
					var from = Math.Min(oldStartingIndex, newStartingIndex);
					var to = Math.Max(oldStartingIndex, newStartingIndex) + values.Count;

					// EditItems clamps the span to the items that exist after from.
					using(EditItems(from, to))
					{
						_innerStrategy.Move(values, oldStartingIndex, newStartingIndex);
					}
				}
				else
				{
					// Nested scopes: on disposal the inner one restores the new range first, then
					// the outer one restores the old range.
					using(EditItems(oldStartingIndex, count))
					{
						using(EditItems(newStartingIndex, count))
						{
							_innerStrategy.Move(values, oldStartingIndex, newStartingIndex);
						}
					}
				}
			}

		    private IDisposable EditItems(int fromIndex, int count)
		    {
			    // Clamps to the items that exist from fromIndex. Example: with 10 items, fromIndex
			    // 8 and count 5 gives 2, so indexes 8 and 9.
			    count = Math.Max(0, Math.Min(_collection._items.Count - fromIndex, count));

				// If some items are removed from view, we should wrap the edition and put them back in view afterwards.
				var impactedIndexes = Enumerable
				    .Range(fromIndex, count)
					.Where(i => _collection.RemoveFromView(_collection._items[i]))
					.ToArray();

				// ToArray runs RemoveFromView immediately, before the edit, and keeps only indexes
				// whose item was in view. If there are none, disposal only signals that hidden
				// items changed.
				return impactedIndexes.Length == 0
					? new DisposableAction(() => _collection._nonVisibleItemsChanged.OnNext())
					: new DisposableAction(() =>
					{
						// Indexes are reused after the edit, so whichever items now sit there go
						// into view; indexes past the new end are skipped.
						var maxIndex = _collection._items.Count;

						impactedIndexes
							.Where(i => i < maxIndex)
							.Select(i => _collection._items[i])
							.ForEach(_collection.AddToView);
					});
		    }
	    }
    }
}
