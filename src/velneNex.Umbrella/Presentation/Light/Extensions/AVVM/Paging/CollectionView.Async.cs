/*
 * Presents a paged list that loads pages on demand from an async page delegate and fills the
 * collection on the dispatcher scheduler. InitialAsyncValue fetches the starting page and places
 * it after null placeholder slots, one slot for each item of every earlier page. GetNextPage
 * appends after the end, and GetPreviousPage overwrites placeholders working backwards. The page
 * bounds _startPage and _endPage move outward as each insertion finishes. IsGettingPage blocks
 * overlapping fetches, shows an optional load-more item and reports on Executing. Fetching stops
 * once an empty page arrives or the collection reaches _maxItems.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows.Input;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;

using System.Collections.ObjectModel;
using CommonServiceLocator;
using System.Reactive.Disposables;
using System.Reactive;

namespace velneNex.Umbrella.Presentation.Light.Extensions.AVVM.Paging
{
	public class AsyncPagingCollectionView<TValue> : CommandCollectionView<TValue>, IEnumerable<TValue>, IAsyncPagingCollectionView<TValue> where TValue : class
	{
		private static readonly ILog _log = LogManager.GetLogger(typeof(AsyncPagingCollectionView<TValue>).FullName);

		/// <summary>
		/// Called with (page, pageSize) for every fetch; an empty result marks the end of the list.
		/// </summary>
		private readonly AsyncPagingFunc _source;
		private bool _gettingPage;

	    /// <summary>
	    /// Page shown first. Every page before it is reserved as placeholders, so page N starts at
	    /// index N * pageSize.
	    /// </summary>
	    private readonly int _initialPage;
	    private int _startPage;
		private int _endPage;
		/// <summary>
		/// Set when a fetch returns no items. GetPage then refuses further fetches in both
		/// directions until ResetCollection clears the flag.
		/// </summary>
		protected bool _lastPageReceived;

		private int _pageSize = 10;
        private TimeSpan _insertItemDelay = TimeSpan.FromMilliseconds(50);
		private int _insertGroupCount = 3;
        private readonly int? _initialSelectedIndex;

        /// <summary>
        /// GetPage compares this cap against the full count, placeholders included.
        /// </summary>
        protected int? _maxItems;
	    private readonly bool _tryToNotReset;

        readonly Subject<bool> _executing = new Subject<bool>();
        /// <summary>
        /// Holds the action that removes the load-more item; assigning null runs it, so the item is
        /// removed at most once per fetch.
        /// </summary>
        private readonly SerialDisposable _visualLoadMore = new SerialDisposable();
        /// <summary>
        /// Filled by CreateCollection and released in Dispose.
        /// </summary>
        private readonly CompositeDisposable _updaterSubscriptions = new CompositeDisposable(2);
	    private readonly IEqualityComparer<object> _duplicatesRemovalComparer;
        private IEqualityComparer<object> _similarRemovalComparer;
        private readonly ICollection<IPushCollectionUpdater> _updaters;

        private ViewModelBase _loadMoreItemViewModel;

        public AsyncPagingCollectionView(
            IServiceLocator serviceLocator,
            IScheduler dispatcherScheduler,
            AsyncPagingFunc source, 
			ICommand command,
			bool autoUnselectEnabled,
		    int? selectedIndex,
            int startPage,
			int pageSize,
            int? maxItems,
            TimeSpan? insertItemDelay,
            int insertGroupCount,
            bool tryToNotReset,
            string groupItemsPath,
            Func<ViewModelBase> loadMoreItemViewModelSelector = null,
            IEqualityComparer<object> duplicatesRemovalComparer = null,
            IEqualityComparer<object> similarRemovalComparer = null,
            ICollection<IPushCollectionUpdater> updaters = null,
            bool registerEvents = true)
            : base(
				dispatcherScheduler, 
				command,
				autoUnselectEnabled,
				groupItemsPath,
				false)
		{
			_source = source;
		    ServiceLocator = serviceLocator;
		    _maxItems = maxItems;
		    _initialSelectedIndex = selectedIndex;

            // All three start equal; the initial load then widens the bounds to one page on each
            // side.
            _startPage = _endPage = _initialPage = startPage;
			_pageSize = pageSize;
			_insertItemDelay = insertItemDelay ?? _insertItemDelay;
			_insertGroupCount = insertGroupCount;
            _tryToNotReset = tryToNotReset;
            _loadMoreItemViewModel = loadMoreItemViewModelSelector.SelectOrDefault(f => f());
            _duplicatesRemovalComparer = duplicatesRemovalComparer;
            _similarRemovalComparer = similarRemovalComparer;
            _updaters = updaters;

            if (registerEvents)
			{
				RegisterEvents(dispatcherScheduler);
			}
		}

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            _executing.OnCompleted();
            _updaterSubscriptions.Dispose();
        }

        protected override ObservableCollection<object> CreateCollection()
        {
            var collection = _duplicatesRemovalComparer != null
                                 ? new ObservableUniqueCollection
                                   <object>(_duplicatesRemovalComparer, _similarRemovalComparer)
                                 : base.CreateCollection();

            if (_updaters != null && _updaters.Any())
            {
                // Each updater gets the collection wrapped as an async value bound to the
                // dispatcher scheduler, and its subscription lives until Dispose.
                var asyncCollection = AsyncValue.Return(collection, _dispatcherScheduler);
                foreach (var updater in _updaters)
                {
                    _updaterSubscriptions.Add(updater.Subscribe(asyncCollection));
                }
            }

            return collection;
        }

        public IAsyncValue<IEnumerable<TValue>> InitialAsyncValue
		{
			get 
			{
                // Defer delays the fetch and the busy signal until subscription, so each new
                // subscription fetches again; Finally clears the busy state on completion, error
                // or unsubscription.
                return Observable.Defer(() =>
                {
                    _executing.OnNext(true);

                    return _source
                            .Invoke(_initialPage, _pageSize)
                            .Select(items => items.ToArray());
                })
                .ObserveOn(_dispatcherScheduler)
                .Select(items =>
                {
                    if (_tryToNotReset)
                    {
                        // The full new contents go to Update in one call, instead of the
                        // clear-and-add done in ResetCollection; _lastPageReceived and _maxItems
                        // are left untouched here.
                        _collection.Update(CreatePlaceHolders().Concat(items).ToArray());

                        // Example: initial page 2 with size 10 gives 20 placeholders and the first
                        // fetched item at index 20, and the bounds become pages 1 and 3.
                        FirstLoadedItemIndex = _initialPage*_pageSize;

                        _startPage = _initialPage - 1;
                        _endPage = _initialPage + 1;

                        return (IEnumerable<TValue>) this;
                    }

                    return ResetCollection(items);
                })
                .Finally(() => _executing.OnNext(false))
                .AsAsyncValue();
			}
		}

	    protected virtual bool AreEquals(TValue[] existing, TValue[] newItems)
        {
            return existing != null && existing.SequenceEqual(newItems);
        }

		public object OriginalCollection
		{
			get
			{
				return _collection;
			}
		}

		/// <summary>
		/// Rebuilds the list from scratch: the bounds are set to the pages next to the initial one
		/// and the end flag is cleared, then placeholders and fetched items are added in order.
		/// </summary>
		private IEnumerable<TValue> ResetCollection(TValue[] initialSource)
		{
		    _startPage = _initialPage - 1;
		    _endPage = _initialPage + 1;
		    _lastPageReceived = false;

            ClearCollection();

		    AddItems(CreatePlaceHolders().ToArray());

		    FirstLoadedItemIndex = _initialPage*_pageSize;

		    AddItems(initialSource);

		    if (_initialSelectedIndex != null)
		    {
		        // Selection is applied only after the items exist, so the position can be in
		        // range.
		        MoveCurrentToPosition(_initialSelectedIndex.Value);
		    }

		    // A short first load is treated as the whole list. For example, page 0 with size 10
		    // returning 7 items sets _maxItems to 7, so GetPage fetches nothing more.
		    if (_pageSize > _collection.Count)
		    {
                _maxItems = _collection.Count;
		    }

		    return this;
		}

        protected virtual void ClearCollection()
        {
            _collection.Clear();
        }

        /// <summary>
        /// One null slot for each item of each page before the initial one; none when the initial
        /// page is 0.
        /// </summary>
        protected virtual IEnumerable<TValue> CreatePlaceHolders()
        {
            return Enumerable
                .Range(0, _initialPage * _pageSize)
                .Select(_ => default (TValue));
        }

        /// <summary>
        /// Adds a fetched page at the end, in groups of _insertGroupCount spaced by
        /// _insertItemDelay on the dispatcher, or all at once when the count is 0 or less. The end
        /// bound advances and the busy state clears when the sequence ends, even after an error.
        /// </summary>
        [SuppressMessage("velnenex.Usage", "NV0006:DisposeRxSubscriptions",
            Justification = "Fire and forget pattern")]
        private void AppendCollection(IEnumerable<TValue> values)
            {
            ((_insertGroupCount > 0)
                 ? values.GroupBy(_insertGroupCount).Select(g => g.ToArray())
                       .ToObservableWithDelay(TimeSpan.Zero, _insertItemDelay, _dispatcherScheduler)
                 : Observable.Return(values.ToArray(), _dispatcherScheduler))
                .Do(items =>
                        {
                this.Log().DebugFormat("Append {0} new items in collection", items.Length);
                // Removes the load-more item before the first batch is added, so no items end up
                // after it.
                _visualLoadMore.Disposable = null;
                        })
                .Finally(() =>
                         {
                    _endPage++;
                    IsGettingPage = false;
                         })
                .Subscribe(AddItems, exception => _log.Error(exception));
            }

	    protected virtual void AddItems(TValue[] items)
        {
	        _collection.AddRange(items);
        }

        /// <summary>
        /// Fills the placeholders before FirstLoadedItemIndex with a fetched page. The page is
        /// reversed so that its last item lands just before the loaded block and the rest follow
        /// backwards. The start bound moves back and the busy state clears when the sequence ends.
        /// </summary>
        [SuppressMessage("velnenex.Usage", "NV0006:DisposeRxSubscriptions",
           Justification = "Fire and forget pattern")]
        private void PrependToCollection(IEnumerable<TValue> values)
            {
            ((_insertGroupCount > 0)
                 ? values.Reverse().GroupBy(_insertGroupCount).Select(g => g.ToArray())
                       .ToObservableWithDelay(TimeSpan.Zero, _insertItemDelay, _dispatcherScheduler)
                 : Observable.Return(values.Reverse().ToArray(), _dispatcherScheduler))
                .Do(items =>
                        {
                this.Log().DebugFormat("Prepend {0} new items in collection", items.Length);

                _visualLoadMore.Disposable = null;
                        })
                .Finally(() =>
                    {

                _startPage--;
                            IsGettingPage = false;
                    })
                .Subscribe(PrependItems, exception => _log.Error(exception));
            }

        protected virtual void PrependItems(TValue[] items)
            {
            items.ForEach(item =>
                              {
                                  // Removing then inserting keeps the count unchanged. Example:
                                  // with index 20, the reversed items 19 down to 10 fill slots 19
                                  // down to 10, leaving FirstLoadedItemIndex at 10.
                                  _collection.RemoveAt(--FirstLoadedItemIndex);

                                  _collection.Insert(FirstLoadedItemIndex, item);
                              });
        }

        public int FirstLoadedItemIndex
        {
            get;
            private set;
        }

        public void GetPreviousPage()
        {
            // A negative start bound means page 0 is already loaded, so there is nothing before
            // it.
            if (_startPage >= 0)
            {
                GetPage(_startPage, PrependToCollection);
            }
        }

        public void GetNextPage()
        {
            GetPage(_endPage, AppendCollection);
        }

        [SuppressMessage("velnenex.Usage", "NV0006:DisposeRxSubscriptions",
            Justification = "Fire and forget pattern")]
        private void GetPage(int page, Action<IEnumerable<TValue>> insertItems)
        {
            // Only one fetch runs at a time; calls made during a fetch are ignored, not queued.
            if (!IsGettingPage)
            {
                if (_lastPageReceived)
                {
                    if (_log.IsDebugEnabled)
                    {
                        _log.DebugFormat("Reached last page of this list.");
                    }
        }
                else
                {
                    if (_maxItems.HasValue && (_collection.Count >= _maxItems))
                    {
                        if (_log.IsDebugEnabled)
                        {
                            _log.DebugFormat("Reached maximum elements for this list");
                        }
                        return;
                    }

                    IsGettingPage = true;

                    if (_log.IsDebugEnabled)
                    {
                        _log.DebugFormat("Getting page {0}", page);
                    }

                    // insertItems starts its own insertion. The end flag is set from the same
                    // result, so an empty page in either direction stops all further paging. On
                    // error only the busy state is cleared, on the dispatcher, and the bounds stay
                    // as they were.
                    Observable.Defer(() => _source.Invoke(page, _pageSize))
                              .Do(insertItems)
                              .Subscribe(items => _lastPageReceived = !items.Any(),
                                  e => _dispatcherScheduler.Schedule(() => IsGettingPage = false));
                }
            }
            else if (_log.IsDebugEnabled)
            {
                _log.DebugFormat("Get next page in progress...");
            }
        }

        private bool IsGettingPage
        {
            get
            {
                return _gettingPage;
            }
            set
            {
                // The load-more item is added only when it is not already last. Its removal action
                // is kept so that clearing the busy state, or the first inserted batch, takes it
                // out.
                if (_loadMoreItemViewModel != null)
                {
                    if (value)
                    {
                        if (_collection.LastOrDefault() != _loadMoreItemViewModel)
                        {
                            _collection.Add(_loadMoreItemViewModel);
                            _visualLoadMore.Disposable = new DisposableAction(() => _collection.Remove(_loadMoreItemViewModel));
                        }
                    }
                    else
                    {
                        _visualLoadMore.Disposable = null;
                    }
                }

                _gettingPage = value;

                // Every assignment is pushed to Executing, even a repeat of the same value.
                _executing.OnNext(value);
            }
        }

        public IObservable<bool> Executing
        {
            get { return _executing; }
        }

        #region IEnumerable<TValue> Members

        IEnumerator<TValue> IEnumerable<TValue>.GetEnumerator()
        {
            // OfType drops null placeholders and any element that is not a TValue.
            return this.OfType<TValue>().GetEnumerator();
        }

        #endregion


        public IServiceLocator ServiceLocator
        {
            private set;
            get;
        }



        public override string ToString()
        {
            return string.Format("AsyncPagingCollectionView<{0}>", typeof(TValue).Name);
        }

        #region Nested Classes

        /// <summary>
        /// Returns the items of one page; an empty sequence marks the end of the list.
        /// </summary>
        public delegate IAsyncValue<IEnumerable<TValue>> AsyncPagingFunc(int page, int pageSize);

        #endregion
    }
}
