/*
 * Keeps a strategy in step with a source. The constructor attaches to whichever change event the
 * source offers, then pushes a full snapshot. Each later event becomes an Add, Remove, Replace or
 * Move call with its index, or falls back to a full Reset. Dispose detaches the handler once, and
 * events that still arrive after it are ignored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Windows.Foundation.Collections;

namespace velneNex.Umbrella.Utilities.CollectionSynchronizer
{
	/// <summary>
	/// Replays the content and the changes of a source collection onto a strategy: a reset with
	/// the whole source at once, then each change the source reports (through
	/// <see cref="INotifyCollectionChanged"/> or <see cref="IObservableVector{T}"/>) until
	/// disposed. A source that reports nothing is only replayed once.
	/// </summary>
	public class CollectionSynchronizer<T> : IDisposable
	{
		private readonly IEnumerable<object> _source;
		private readonly ICollectionSynchronizationStrategy<T> _strategy;
		private readonly Action _unsubscribe;
		private bool _isDisposed;

		public CollectionSynchronizer(IEnumerable<object> source, ICollectionSynchronizationStrategy<T> strategy)
		{
			if (strategy == null)
			{
				throw new ArgumentNullException("strategy");
			}

			// A null source acts as an empty one that raises no events.
			_source = source ?? Enumerable.Empty<object>();
			_strategy = strategy;

			var notifying = _source as INotifyCollectionChanged;
			var vector = _source as IObservableVector<object>;
			// When the source implements both interfaces, INotifyCollectionChanged wins, so only
			// one handler is ever attached.
			if (notifying != null)
			{
				notifying.CollectionChanged += OnCollectionChanged;
				_unsubscribe = () => notifying.CollectionChanged -= OnCollectionChanged;
			}
			else if (vector != null)
			{
				vector.VectorChanged += OnVectorChanged;
				_unsubscribe = () => vector.VectorChanged -= OnVectorChanged;
			}

			_strategy.Reset(Snapshot());
		}

		public void Dispose()
		{
			if (_isDisposed)
			{
				return;
			}

			_isDisposed = true;
			if (_unsubscribe != null)
			{
				_unsubscribe();
			}
		}

		private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (_isDisposed)
			{
				return;
			}

			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					if (e.NewStartingIndex >= 0)
					{
						_strategy.Add(ToList(e.NewItems), e.NewStartingIndex);
						return;
					}

					break;
				case NotifyCollectionChangedAction.Remove:
					if (e.OldStartingIndex >= 0)
					{
						// Only the number of old items is passed, since the strategy removes by
						// position, not by value.
						_strategy.Remove(e.OldStartingIndex, e.OldItems.Count);
						return;
					}

					break;
				case NotifyCollectionChangedAction.Replace:
					if (e.NewStartingIndex >= 0)
					{
						_strategy.Replace(ToList(e.NewItems), e.NewStartingIndex);
						return;
					}

					break;
				case NotifyCollectionChangedAction.Move:
					if (e.OldStartingIndex >= 0 && e.NewStartingIndex >= 0)
					{
						// Uses the new items, or the old ones when the event carries no new list.
						_strategy.Move(ToList(e.NewItems ?? e.OldItems), e.OldStartingIndex, e.NewStartingIndex);
						return;
					}

					break;
			}

			// Reset, or a change without its index: start again from the whole source.
			_strategy.Reset(Snapshot());
		}

		private void OnVectorChanged(IObservableVector<object> sender, IVectorChangedEventArgs e)
		{
			if (_isDisposed)
			{
				return;
			}

			// The unsigned index is cast to int; a Reset event does not use it.
			var index = (int)e.Index;
			switch (e.CollectionChange)
			{
				case CollectionChange.ItemInserted:
					// The inserted item is read back from the vector at the reported index, so the
					// strategy gets the value as it stands when the handler runs.
					_strategy.Add(new List<object> { sender[index] }, index);
					return;
				case CollectionChange.ItemRemoved:
					_strategy.Remove(index, 1);
					return;
				case CollectionChange.ItemChanged:
					_strategy.Replace(new List<object> { sender[index] }, index);
					return;
				default:
					_strategy.Reset(Snapshot());
					return;
			}
		}

		private IList<object> Snapshot()
		{
			// Builds a new list every time, so the strategy gets its own list, apart from later
			// changes to the source.
			return _source.ToList();
		}

		private static IList<object> ToList(IList items)
		{
			return items == null ? new List<object>() : items.Cast<object>().ToList();
		}
	}
}
