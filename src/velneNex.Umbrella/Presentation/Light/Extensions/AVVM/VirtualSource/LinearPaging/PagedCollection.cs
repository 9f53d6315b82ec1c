/*
 * A list that loads its items page by page from an async page-select function, running each fetch
 * on one scheduler and inserting the results and raising change events on a dispatcher scheduler.
 * FetchNewPage passes the current page selector to the select function, and the selector it gets
 * back becomes the input of the next fetch. Fetching stops once that selector's HasNext is false.
 * An indexed read near the end of the list can start the next fetch. The IPagedCollection members
 * raise CollectionChanged for single edits, while the plain IList members only change the list
 * under its lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Observables;

namespace velneNex.Umbrella.Presentation.Light.Extensions.AVVM.VirtualSource.LinearPaging
{
	public class PagedCollection<TItem> : IList<TItem>, IPagedCollection<TItem>, IList, IDisposable
	{
		#region Fields

		/// <summary>
		/// Distance from the end within which an indexed read starts a fetch: with 50 items and a
		/// limit of 10, reading index 41 or above fetches (41 &gt; 50 - 10).
		/// </summary>
		private readonly int _prefetchLimit;

		private readonly List<TItem> _items = new List<TItem>();

		private readonly IScheduler _fetchScheduler;
		private readonly IScheduler _dispatcherScheduler;

		private readonly Func<CancellationToken, IPageSelector, Task<Tuple<IPageSelector, TItem[]>>> _pageSelect;

		private NotifyCollectionChangedEventHandler _collectionChanged;
		private IDisposable _pushActionSubscription;

		/// <summary>
		/// Stays null until a page result is inserted or StopOnError sets it. IsEmpty and PageError
		/// treat null as "no page loaded yet".
		/// </summary>
		private IPageSelector _nextPage;
		/// <summary>
		/// Holds the running fetch. Assigning a new value disposes the previous one, and Clear
		/// assigns null to cancel it.
		/// </summary>
		private SerialDisposable _currentQuery = new SerialDisposable();

		/// <summary>
		/// Set by PageError and cleared when a new fetch starts. ObserveFetching throws it once
		/// fetching turns false.
		/// </summary>
		private Exception _lastError;

		/// <summary>
		/// Replays the latest fetching state, so a late subscriber still sees whether a fetch is
		/// running.
		/// </summary>
		private ReplayOneSubject<bool> _fetching = new ReplayOneSubject<bool>(Schedulers.Default);

		private bool _isFetching;
		private bool _isDisposed;

		#endregion

		#region Constructors and Destructors

		public PagedCollection(IScheduler fetchScheduler,
			IScheduler dispatcherScheduler,
			Func<CancellationToken, IPageSelector, Task<Tuple<IPageSelector, TItem[]>>> pageSelect,
			IObservable<Action<IPagedCollection<TItem>>> pushActions,
			int? itemLimit,
			int prefetchLimit)
		{
			pageSelect
				.Validation()
				.NotNull(nameof(pageSelect));

			dispatcherScheduler
				.Validation()
				.NotNull(nameof(dispatcherScheduler));

			fetchScheduler
				.Validation()
				.NotNull(nameof(fetchScheduler));

			this._fetchScheduler = fetchScheduler;
			this._dispatcherScheduler = dispatcherScheduler;
			this._pageSelect = pageSelect;
			this._prefetchLimit = prefetchLimit;

			// With no push actions the subscription field stays null, which is why Dispose uses a
			// null-conditional call on it.
			if (pushActions == null)
				return;

			// Each pushed action runs on the dispatcher against this collection. An error is only
			// logged, and it ends the subscription.
			this._pushActionSubscription = pushActions
				.ObserveOn(dispatcherScheduler)
				.Do(pushAction => pushAction(this))
				.Subscribe(
					pushAction => { },
					(ex) => this.Log().Error("PushAction subscriptions has failed", ex)
				);
		}

		#endregion

		#region Properties

		public bool IsAutoFetchingOnIndexReadOverLimit { get; set; } = true;

		/// <summary>
		/// False before any page has arrived, so an unloaded collection is not reported as empty.
		/// </summary>
		public bool IsEmpty => this._nextPage != null && this.Count == 0;

		public bool ReportAllErrors { get; set; }

		public bool StopOnError { get; set; }

		#endregion

		#region Public Members

		public IObservable<bool> ObserveFetching()
		{
			return this._fetching
				.Select(isFetching =>
				{
					// Throwing inside Select turns the stored error into OnError for the
					// subscriber, which ends that subscription.
					if (!isFetching && this._lastError != null)
					{
						throw this._lastError;
					}

					return isFetching;
				})
				.LogDebug(nameof(this.ObserveFetching));
		}

		public async Task ClearAsync(CancellationToken ct)
		{
			await this._dispatcherScheduler.Run(async ct2 =>
			{
				this.Clear();
				this._collectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));

				// Clear has reset the page selector to null, so this fetch starts again from the
				// first page.
				this.FetchNewPage();
			}, ct);
		}

		public void FetchNewPage()
		{
			// These guards allow only one fetch at a time, none after disposal, and none once the
			// last selector reports no next page.
			if (this._isFetching)
				return;
			if (this._isDisposed)
				return;
			if (this._nextPage != null && !this._nextPage.HasNext)
				return;

			this._fetching.OnNext(true);
			this._isFetching = true;
			this._lastError = null;

			if (this.Log().IsDebugEnabled)
			{
				this.Log().Debug("Start fetching next page");
			}

			// Runs its action at most once. It fires when the fetch finishes in the finally block,
			// or earlier when _currentQuery disposes the composite, so _isFetching is reset either
			// way.
			var doneDisposable = new SingleAssignmentDisposable();
			doneDisposable.Disposable = Disposable.Create(() =>
			{
				this._fetching.OnNext(false);
				this._isFetching = false;

				if (this.Log().IsDebugEnabled)
				{
					this.Log().Debug("Done fetching next page");
				}
			});

			var disposable = new CompositeDisposable(2);
			disposable.Add(doneDisposable);

			this._fetchScheduler
				.Schedule(
					async ct =>
					{
						try
						{
							// On the first fetch _nextPage is null, and the select function picks
							// its own starting page.
							var data = await this._pageSelect(ct, this._nextPage);

							async Task InsertData(CancellationToken ct2)
							{

								this.InsertData(data.Item1, data.Item2);
							}

							try
							{
								// Insertion failures here, cancellation included, are only logged
								// and never reach PageError.
								await this._dispatcherScheduler.Run(InsertData, ct);
							}
							catch (Exception ex)
							{
								this.Log().WarnIfEnabled(() => "Dispatcher run cancelled or data was null.", ex);
							}
						}
						catch (Exception e)
						{
							// Only failures of the page select itself get here.
							this.PageError(e, this._nextPage);
						}
						finally
						{
							doneDisposable.Dispose();
						}
					}
				)
				.DisposeWith(disposable);

			this._currentQuery.Disposable = disposable;
		}

		private void PageError(Exception e, IPageSelector nextPage)
		{
			this.Log().Error(e);

			// An error on the first page, or any error when ReportAllErrors is set, is kept for
			// ObserveFetching.
			if (this._nextPage == null || this.ReportAllErrors)
			{
				this._lastError = e;
				return;
			}

			// Otherwise the error is only logged. Without StopOnError, _nextPage is left
			// unchanged, so the next fetch asks for the same page again. With StopOnError, it is
			// replaced by a fixed BasicPageSelector.
			if (this.StopOnError)
			{
				this._nextPage = new BasicPageSelector(0, 0, false, false);
				return;
			}
		}

		#region IList<TItem> Implementation

		private void InsertData(IPageSelector page, TItem[] data)
		{
			if (this.Log().IsDebugEnabled)
			{
				this.Log().DebugFormat("Inserting {0} new items", data.Length);
			}

			// The returned selector is the one the next FetchNewPage will pass to the select
			// function.
			this._nextPage = page;
			int index = 0;

			lock (this._items)
			{
				this._items.AddRange(data);
				// Position of the first new item: with 20 items and 10 added, Count is 30 and the
				// index is 20.
				index = this._items.Count - data.Length;
			}

			var collectionChangedHandler = this._collectionChanged;
			if (collectionChangedHandler != null)
			{
				// Raises one Add event per item, using its final index, and stops early if the
				// collection is disposed during the loop.
				for (int i = 0; i < data.Length; ++i)
				{
					if (this._isDisposed)
						break;

					collectionChangedHandler(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, data[i], index + i));
				}
			}
		}

		public int IndexOf(TItem item)
		{
			lock (this._items)
			{
				return this._items.IndexOf(item);
			}
		}

		public void Insert(int index, TItem item)
		{
			lock (this._items)
			{
				this._items.Insert(index, item);
			}
		}

		public void RemoveAt(int index)
		{
			lock (this._items)
			{
				this._items.RemoveAt(index);
			}
		}

		public TItem this[int index]
		{
			get
			{
				lock (this._items)
				{
					// FetchNewPage is called while the lock is held. It only schedules the work,
					// so the read still returns at once.
					if (this.IsAutoFetchingOnIndexReadOverLimit && index > this._items.Count - this._prefetchLimit)
					{
						this.FetchNewPage();
					}

					return this._items[index];
				}
			}
			set
			{
				lock (this._items)
				{
					this._items[index] = value;
				}
			}
		}

		public void Add(TItem item)
		{
			lock (this._items)
			{
				this._items.Add(item);
			}
		}

		public void Clear()
		{
			// Cancels any running fetch before the items go, so a late page cannot land in the
			// cleared list.
			this._currentQuery.Disposable = null;

			lock (this._items)
			{
				// Items that are IDisposable are owned by the collection and are disposed when
				// removed by Clear.
				this._items.OfType<IDisposable>().DisposeAll();
				this._items.Clear();
				this._nextPage = null;
			}
		}

		public bool Contains(TItem item)
		{
			lock (this._items)
			{
				return this._items.Contains(item);
			}
		}

		public void CopyTo(TItem[] array, int arrayIndex)
		{
			lock (this._items)
			{
				this._items.CopyTo(array, arrayIndex);
			}
		}

		public int Count
		{
			get
			{
				lock (this._items)
				{
					return this._items.Count;
				}
			}
		}

		public bool IsReadOnly => false;

		public bool Remove(TItem item)
		{
			lock (this._items)
			{
				return this._items.Remove(item);
			}
		}

		public IEnumerator<TItem> GetEnumerator()
		{
			// Consumers must read through Count and the indexer so that paging is driven by what
			// they show.
			throw new NotSupportedException("This collection must not be enumerated. Maybe the consumer is not virtualized.");
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			throw new NotSupportedException("This collection must not be enumerated. Maybe the consumer is not virtualized.");
		}

		void IDisposable.Dispose()
		{
			this._isDisposed = true;

			// stop listening for actions
			this._pushActionSubscription?.Dispose();

			// dispose of fetching
			this._fetching.Dispose();

			// dispose of the query
			this._currentQuery.Dispose();

			// dispose of all disposable items
			this._items.OfType<IDisposable>().DisposeAll();
		}

		#endregion

		#region IList implementation

		public int Add(object value)
		{
			lock (this._items)
			{
				this.Add((TItem)value);
				// Same lock as Add, so the returned index is the position of the item just added.
				return this._items.Count - 1;
			}
		}

		public bool Contains(object value)
		{
			return this.Contains((TItem)value);
		}

		public int IndexOf(object value)
		{
			return this.IndexOf((TItem)value);
		}

		public void Insert(int index, object value)
		{
			this.Insert(index, (TItem)value);
		}

		public bool IsFixedSize => false;

		public void Remove(object value)
		{
			this.Remove((TItem)value);
		}

		object IList.this[int index]
		{
			get { return this[index]; }
			set { this[index] = (TItem)value; }
		}

		public void CopyTo(Array array, int index)
		{
			throw new NotSupportedException("Copying this collection is not supported.");
		}

		#endregion
		#region IPagedCollection implementation

		void IPagedCollection<TItem>.Add(TItem item)
		{
			this.Add(item);

			var collectionChangedHandler = this._collectionChanged;
			if (collectionChangedHandler != null)
			{
				collectionChangedHandler(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, new[] { item }, this._items.Count - 1));
			}
		}

		void IPagedCollection<TItem>.Insert(int index, TItem item)
		{
			this.Insert(index, item);

			var collectionChangedHandler = this._collectionChanged;
			if (collectionChangedHandler != null)
			{
				collectionChangedHandler(this,
					new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, new[] { item }, index));
			}
		}

		bool IPagedCollection<TItem>.Remove(TItem item)
		{
			// The index is taken before removal so the Remove event carries the old position. For
			// duplicates, both IndexOf and List.Remove act on the first occurrence.
			var index = this.IndexOf(item);

			if (index < 0) return false;

			var returnValue = this.Remove(item);

			var collectionChangedHandler = this._collectionChanged;
			if (collectionChangedHandler != null)
			{
				collectionChangedHandler(this,
					new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, new[] { item }, index));
			}

			return returnValue;
		}

		void IPagedCollection<TItem>.RemoveAt(int index)
		{
			TItem item;

			lock (this._items)
			{
				// The item is read first because the Remove event needs it once it is gone.
				item = this._items[index];
			}

			this.RemoveAt(index);

			var collectionChangedHandler = this._collectionChanged;
			if (collectionChangedHandler != null)
			{
				collectionChangedHandler(this,
					new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, new[] { item }, index));
			}
		}

		int IPagedCollection<TItem>.RemoveAll(Predicate<TItem> match)
		{
			List<TItem> removedItems = null;

			//This section is synchronized because if you call Remove(item) contained inside of the block below this causes a reentrent lock
			lock (this._items)
			{
				removedItems = this._items.FindAll(match);
			}

			// Each match is removed through the notifying Remove outside the lock, one event per
			// item. The count is of removals that returned true.
			return removedItems.Count(item => ((IPagedCollection<TItem>)this).Remove(item));
		}

		int IPagedCollection<TItem>.IndexOf(TItem item)
		{
			lock (this._items)
			{
				return this._items.IndexOf(item);
			}
		}

		int IPagedCollection<TItem>.FindIndex(Predicate<TItem> match)
		{
			lock (this._items)
			{
				return this._items.FindIndex(match);
			}
		}

		public event NotifyCollectionChangedEventHandler CollectionChanged
		{
			add { this._collectionChanged += value; }
			remove { this._collectionChanged -= value; }
		}

		#endregion
		#region ICollection Implementation

		/// <summary>
		/// All members lock this inner list, so external code that locks SyncRoot excludes them.
		/// </summary>
		public bool IsSynchronized => true;

		public object SyncRoot => this._items;

		#endregion

		#endregion
	}
}
