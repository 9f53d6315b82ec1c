// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Foundation.Collections;

namespace Windows.UI.Xaml.Data
{
	/// <summary>
	/// The view of a CollectionViewSource: the source's items (for a grouped source, the items of all groups
	/// in order), kept in step through INotifyCollectionChanged, with a current position.
	/// </summary>
	internal sealed class CollectionView : ICollectionView
	{
		private readonly object _source;
		private readonly bool _grouped;
		private readonly PropertyPath _itemsPath;
		private readonly List<object> _items = new List<object>();
		private readonly List<INotifyCollectionChanged> _observed = new List<INotifyCollectionChanged>();
		private readonly SimpleVector _groups = new SimpleVector();

		public CollectionView(object source, bool grouped, PropertyPath itemsPath)
		{
			_source = source;
			_grouped = grouped;
			_itemsPath = itemsPath;
			Reload();
			CurrentPosition = _items.Count > 0 ? 0 : -1;
		}

		public event VectorChangedEventHandler<object> VectorChanged;

		public event EventHandler<object> CurrentChanged;

		public event CurrentChangingEventHandler CurrentChanging;

		public IObservableVector<object> CollectionGroups => _groups;

		public object CurrentItem => CurrentPosition >= 0 && CurrentPosition < _items.Count ? _items[CurrentPosition] : null;

		public int CurrentPosition { get; private set; }

		public bool HasMoreItems => (_source as ISupportIncrementalLoading)?.HasMoreItems ?? false;

		public bool IsCurrentAfterLast => CurrentPosition >= _items.Count;

		public bool IsCurrentBeforeFirst => CurrentPosition < 0;

		public int Count => _items.Count;

		public bool IsReadOnly => true;

		public object this[int index]
		{
			get => _items[index];
			set => throw new NotSupportedException("The view is read-only; change its source.");
		}

		public IAsyncOperation<LoadMoreItemsResult> LoadMoreItemsAsync(uint count)
		{
			if (_source is ISupportIncrementalLoading incremental) return incremental.LoadMoreItemsAsync(count);
			return AsyncInfo.FromResult(new LoadMoreItemsResult { Count = 0 });
		}

		public bool MoveCurrentTo(object item) => MoveCurrentToPosition(_items.IndexOf(item));

		public bool MoveCurrentToPosition(int index)
		{
			if (index < -1 || index > _items.Count) return false;
			if (index == CurrentPosition) return CurrentItem != null;
			var changing = new CurrentChangingEventArgs(true);
			CurrentChanging?.Invoke(this, changing);
			if (changing.Cancel) return false;
			CurrentPosition = index;
			CurrentChanged?.Invoke(this, null);
			return CurrentItem != null;
		}

		public bool MoveCurrentToFirst() => MoveCurrentToPosition(0);

		public bool MoveCurrentToLast() => MoveCurrentToPosition(_items.Count - 1);

		public bool MoveCurrentToNext() => CurrentPosition < _items.Count && MoveCurrentToPosition(CurrentPosition + 1);

		public bool MoveCurrentToPrevious() => CurrentPosition >= 0 && MoveCurrentToPosition(CurrentPosition - 1);

		public int IndexOf(object item) => _items.IndexOf(item);

		public bool Contains(object item) => _items.Contains(item);

		public void CopyTo(object[] array, int arrayIndex) => _items.CopyTo(array, arrayIndex);

		public void Add(object item) => throw new NotSupportedException("The view is read-only; change its source.");

		public void Insert(int index, object item) => throw new NotSupportedException("The view is read-only; change its source.");

		public bool Remove(object item) => throw new NotSupportedException("The view is read-only; change its source.");

		public void RemoveAt(int index) => throw new NotSupportedException("The view is read-only; change its source.");

		public void Clear() => throw new NotSupportedException("The view is read-only; change its source.");

		public IEnumerator<object> GetEnumerator() => _items.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

		internal void Detach()
		{
			foreach (var observed in _observed) observed.CollectionChanged -= OnSourceChanged;
			_observed.Clear();
		}

		private void Reload()
		{
			Detach();
			_items.Clear();
			var groups = new List<object>();
			Observe(_source);
			if (_source is IEnumerable enumerable)
			{
				foreach (var entry in enumerable)
				{
					if (!_grouped)
					{
						_items.Add(entry);
						continue;
					}
					var groupItems = GroupItemsOf(entry);
					Observe(groupItems);
					var vector = new SimpleVector();
					if (groupItems is IEnumerable inner)
					{
						foreach (var item in inner)
						{
							_items.Add(item);
							vector.AddCore(item);
						}
					}
					groups.Add(new CollectionViewGroup(entry, vector));
				}
			}
			_groups.Reset(groups);
		}

		private object GroupItemsOf(object group)
		{
			var segments = _itemsPath?.Segments;
			if (segments == null || segments.Count == 0) return group;
			var current = group;
			foreach (var name in segments)
			{
				current = current?.GetType().GetRuntimeProperty(name)?.GetValue(current);
			}
			return current;
		}

		private void Observe(object collection)
		{
			if (collection is INotifyCollectionChanged observable)
			{
				observable.CollectionChanged += OnSourceChanged;
				_observed.Add(observable);
			}
		}

		private void OnSourceChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			var current = CurrentItem;
			Reload();
			var index = current == null ? -1 : _items.IndexOf(current);
			CurrentPosition = index >= 0 ? index : Math.Min(CurrentPosition, _items.Count - 1);
			// Every source change is reported as one Reset at index 0, while UWP collection views
			// report item inserts, removals and replacements separately.
			VectorChanged?.Invoke(this, new CollectionViewChangedEventArgs(CollectionChange.Reset, 0));
		}

		private sealed class CollectionViewGroup : ICollectionViewGroup
		{
			public CollectionViewGroup(object group, IObservableVector<object> items)
			{
				Group = group;
				GroupItems = items;
			}

			public object Group { get; }

			public IObservableVector<object> GroupItems { get; }
		}

		private sealed class CollectionViewChangedEventArgs : IVectorChangedEventArgs
		{
			public CollectionViewChangedEventArgs(CollectionChange change, uint index)
			{
				CollectionChange = change;
				Index = index;
			}

			public CollectionChange CollectionChange { get; }

			public uint Index { get; }
		}

		/// <summary>A read-only observable list the view fills.</summary>
		private sealed class SimpleVector : Collection<object>, IObservableVector<object>
		{
			public event VectorChangedEventHandler<object> VectorChanged;

			internal void AddCore(object item) => Items.Add(item);

			internal void Reset(IEnumerable<object> items)
			{
				Items.Clear();
				foreach (var item in items) Items.Add(item);
				VectorChanged?.Invoke(this, new CollectionViewChangedEventArgs(CollectionChange.Reset, 0));
			}
		}
	}
}
