namespace velneNex.Umbrella.Components.Search.Presentation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reactive;
    using System.Reactive.Linq;
    using System.Reactive.Subjects;
    using System.Threading;
    using System.Threading.Tasks;
    using velneNex.Umbrella.Extensions;
    using velneNex.Umbrella.Presentation.Light;
    
    /// <summary>
    /// Merges sticky items, empty-term items and query results into Items, and signals when a new
    /// search is needed.
    /// </summary>
    internal sealed class SearchQuery<TOwner, TResult> : ISearchQuery<TResult>, IDisposable
    {
        #region Private Fields

        private readonly SearchQueryBuilder<TOwner, TResult> _builder = null;

        private int _isAutoSearchFromExternalModificationToItems;
        private readonly IDisposable _subscription;
        private readonly ISubject<Unit> _resultsChanged = new Subject<Unit>();

        #endregion

        internal SearchQuery(SearchQueryBuilder<TOwner, TResult> builder)
        {
            _builder = builder;
            // Subscribes to all triggers once. Builder settings changed after this point do not
            // change which triggers are watched.
            _subscription = GetResultsChangedTriggers().Merge().Subscribe(_resultsChanged);
        }

        #region Public Methods

        public async Task<TResult[]> Execute(CancellationToken ct, string searchTerm, SearchMode mode)
        {
            // A call counts as an auto search only when an outside change to Items or the sticky
            // items has set the flag to 1 since the last call. The flag is then reset to 0.
            var isAutoSearch = Interlocked.Exchange(ref _isAutoSearchFromExternalModificationToItems, 0) == 1;
            var raiseItemsChanged = true;
            IEnumerable<TResult> items;

            // Only applies when a minimum length is set. If the minimum is 0, a blank term falls
            // through to the branches below.
            if (string.IsNullOrWhiteSpace(searchTerm) && _builder.Owner.SearchTermUpdateMinCharacters > 0)
            {
                // Initialization of the items observer (BLANK -> SEARCH)
                items = (_builder.StickyItems == null ? Enumerable.Empty<TResult>() : await _builder.StickyItems)
                    .Concat(_builder.EmptyTermItems == null ? Enumerable.Empty<TResult>() : await _builder.EmptyTermItems);
            }
            else if (searchTerm.Length < _builder.Owner.SearchTermUpdateMinCharacters)
            {
                // A term shorter than the minimum shows only the sticky items. No query runs.
                items = _builder.StickyItems == null ? Enumerable.Empty<TResult>() : await _builder.StickyItems;
            }
            else if (mode == SearchMode.Cached && (isAutoSearch || !_builder.IsAutoSearchEnabled))
            {
                // Cached items, already published by the items observer
                items = await _builder.Items;
                // The cached branch returns Items without publishing again, so it does not feed
                // back into its own trigger.
                raiseItemsChanged = false;
            }
            else
            {
                // Search execution
                items = (_builder.StickyItems == null ? Enumerable.Empty<TResult>() : await _builder.StickyItems)
                    .Concat(string.IsNullOrWhiteSpace(searchTerm) && _builder.EmptyTermItems != null ? await _builder.EmptyTermItems : Enumerable.Empty<TResult>())
                    .Concat(_builder.Query == null ? Enumerable.Empty<TResult>() : await _builder.Query(ct, searchTerm));
            }

            // Distinct uses default equality, so the first copy of an item wins. Sticky items keep
            // the top places and the limit cuts from the end. For example, sticky [a], query [a,
            // b, c] and Limit 2 give [a, b].
            var result = items
                .Distinct()
                .Take(_builder.Limit ?? int.MaxValue)
                .ToArray();

            // Set the items observer (BLANK -> BLANK, BLANK -> SEARCH)
            if (raiseItemsChanged)
            {
                ((IDynamicProperty)_builder.Items).Value.OnNext(new PropertyChangedMessage(this, result));
            }

            return result;
        }

        public IObservable<Unit> ObserveResultsChanged()
        {
            return _resultsChanged;
        }

        public void Dispose()
        {
            _subscription.Dispose();
        }

        #endregion

        #region Private Methods

        private IEnumerable<IObservable<Unit>> GetResultsChangedTriggers()
        {
            // Track changes of the view model items (from external changes)
            yield return ((IDynamicProperty)_builder.Items).Value
                .Where(m => m.Source != this)
                .Do(_ =>
                    {
                        _isAutoSearchFromExternalModificationToItems = 1;
                    })
                .SelectUnit();

            // Track changes of the sticky items
            if (_builder.StickyItems != null)
            {
                yield return _builder.StickyItems.Value
                    // Skip the first notification, because the initial value is (or will be) empty
                    .Skip(1)
                    .Do(_ =>
                        {
                            _isAutoSearchFromExternalModificationToItems = 1;
                        })
                    .SelectUnit();
            }

            // Track empty term notification
            if (_builder.EmptyTermItems != null)
            {
                // This is true when the term has non-blank text. Empty-term items trigger a
                // refresh only while the term is blank.
                var isBlank = _builder.Owner.SearchTerm.Value.Select(s => s.HasValueTrimmed()).DistinctUntilChanged();
                yield return _builder.EmptyTermItems.Value
                    .CombineLatest(isBlank, (b, hasSearchTerm) => hasSearchTerm)
                    .WhereFalse()
                    .SelectUnit();
            }

            if (_builder.IsAutoSearchEnabled)
            {
                // Track keyword changes
                yield return _builder.Owner.SearchTerm.Value
                    // Skip the first notification, because the initial value may already be loaded by a panel
                    .Skip(1)
                    .SelectUnit();
            }

            if (_builder.ExternalTriggers.Any())
            {
                // Recomputed on every term change, and DistinctUntilChanged emits only when
                // validity flips.
                var searchTermIsValid = _builder.Owner.SearchTerm.Value.Select(s => s.Length >= _builder.Owner.SearchTermUpdateMinCharacters).DistinctUntilChanged();

                // Do not override cached data while the first triggers are not yet consumed
                yield return _builder.ExternalTriggers.Select(factory => factory())
                    .Merge()
                    .Window(searchTermIsValid.WhereTrue(), b => searchTermIsValid.WhereFalse())
                    .Concat();
            }
        }

        #endregion
    }
}
