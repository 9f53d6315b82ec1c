/*
 * Loads a list page by page, one page index at a time, for a linearly paged async value property.
 * For each index the property calls GetPagingResultAsItems. That method reads the last fetched
 * page from a replay-one subject, fetches the initial or the next page through the abstract hooks,
 * stores it back and turns it into list items. Registered push handlers are applied to the
 * pagination builder when it is configured. A refresh is triggered when a push makes the
 * collection go between empty and non-empty, or when ManualAvvmRefresh is called.
 */
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Presentation.Light;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using ApplicationFramework.Extensions;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.AVVM.VirtualSource.LinearPaging;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using velneNex.Umbrella.Web.Query.Cache;
using Solridex.Presentation.Extensions;

namespace Solridex.Presentation
{


    public abstract class PagedItemListViewModelBase<TPagedData, TListItem> : ViewModelBase
        where TListItem : class
    {
        /// <summary>
        /// Holds the most recently fetched page; a null value makes the next page request start
        /// again from the initial page.
        /// </summary>
        private readonly ISubject<TPagedData> _lastPagingResultObservable;

        /// <summary>
        /// Fired by ApplyPush only when a push changes whether the collection is empty; it is wired
        /// as a refresh trigger with an update cache policy.
        /// </summary>
        private readonly ISubject<Unit> _refreshAvvmStateSubject;
        private readonly ISubject<Unit> _manualAvvmRefreshSubject;

        protected delegate void ApplyToPagingAvvmBuilderDelegate(IAsyncValueViewModelBuilder<IEnumerable<TListItem>, IEnumerable<TListItem>> ib, PagedItemListViewModelBase<TPagedData, TListItem> parent);

        protected abstract string PagingAvvmName { get; }



        protected PagedItemListViewModelBase(ApplyToPagingAvvmBuilderDelegate applyToInnerBuilder = null)
        {
            // Seeded with default(TPagedData), so the FirstAsync in GetPagingResultAsItems has a
            // value to read before any page has been fetched.
            _lastPagingResultObservable = new ReplayOneSubject<TPagedData>(Schedulers.Default, default(TPagedData)).DisposeWith(Subscriptions);

            _refreshAvvmStateSubject = new Subject<Unit>().DisposeWith(Subscriptions);
            _manualAvvmRefreshSubject = new Subject<Unit>().DisposeWith(Subscriptions);

            Build(b => b.Properties(pb => pb

                .AttachAvvmWithLinearPaging(
                    PagingAvvmName,
                    (ct, pageIndex) => GetPagingResultAsItems(ct, pageIndex),
                    1,
                    10,
                    innerBuilder => innerBuilder
                        .ClearOnRemove()
                        .NoCache()
                        .RefreshAfterNetworkLoss()
                        .RefreshTrigger(() => _refreshAvvmStateSubject, CachePolicy.Update)
                        .RefreshTrigger(() => _manualAvvmRefreshSubject, CachePolicy.Update)
                        .Apply(applyToInnerBuilder != null, ib => applyToInnerBuilder?.Invoke(ib, this)),
                    pab => pab
                        .Apply(paginationBuilder =>
                        {
                            // Applies and then clears the registrations present when this callback
                            // runs; registrations added after it runs are not applied by this
                            // call.
                            ApplyPushHandlers(paginationBuilder, _pushRegistrations);
                        })
                )));
        }

        protected IDynamicProperty<IAsyncValueViewModel<IEnumerable<TListItem>>> PagingAvvm { get { return this.GetProperty<IAsyncValueViewModel<IEnumerable<TListItem>>>(PagingAvvmName); } }

        protected abstract Task<TPagedData> GetInitialPage(CancellationToken ct);

        protected abstract Task<TPagedData> GetNextPage(CancellationToken ct, TPagedData previousPage);

        protected abstract Task<TListItem[]> GetItemsFromPage(CancellationToken ct, TPagedData pagedContent, bool isInitialPage);

        protected abstract bool HasNextPage(TPagedData page);

        /// <summary>
        /// Awaits the property's current value and copies it into a new array, so later changes to
        /// the collection do not alter the result.
        /// </summary>
        protected async Task<TListItem[]> GetCurrentPagingAvvmItems(CancellationToken ct)
        {
            var collection = await PagingAvvm.GetAvvmValue(ct);
            return collection.Safe().ToArray();
        }

        protected IObservable<TListItem[]> GetAndObserveCurrentPagingAvvmItems()
        {
            // Only PagedCollection values pass; for each one, its current items are emitted at
            // once and again on every collection change, and the observation of the previous
            // collection is dropped when a new value arrives.
            return PagingAvvm.ObserveValues()
                    .OfType<PagedCollection<TListItem>>()
                    .SelectManyDisposePrevious(collection =>
                        collection.ObserveCollection()
                                  .SelectUnit()
                                  .StartWithUnit(Schedulers.Default)
                                  .Select(_ => collection.ToArray()));
        }

        /// <summary>
        /// Pending push registrations, consumed and emptied by ApplyPushHandlers.
        /// </summary>
        private readonly List<PushRegistration> _pushRegistrations = new List<PushRegistration>();

        private static void ApplyPushHandlers(IAsyncPagedSourceBuilder<TListItem> paginationBuilder, List<PushRegistration> registrations)
        {
            foreach (var registration in registrations)
            {
                registration.Invoke(paginationBuilder);
            }
            registrations.Clear();
        }

        private delegate void PushRegistration(IAsyncPagedSourceBuilder<TListItem> builder);

        protected void RegisterPushHandler<TUpdate>(IObservable<TUpdate> pushTrigger, Action<TUpdate, IPagedCollection<TListItem>> updater)
        {
            RegisterPushHandler(() => pushTrigger, updater);
        }

        protected void RegisterPushHandler<TUpdate>(Func<IObservable<TUpdate>> pushTrigger, Action<TUpdate, IPagedCollection<TListItem>> updater)
        {
            // pushTrigger is called only when the registration is applied to the builder, not
            // here, so the observable is created at build time.
            var newRegistration = new PushRegistration(pb => pb.WithPush(pushTrigger(), (pushedContent, collection) => ApplyPush<TUpdate>(pushedContent, collection, updater)));
            _pushRegistrations.Add(newRegistration);
        }

        private void ApplyPush<TUpdate>(TUpdate pushedContent, IPagedCollection<TListItem> collection, Action<TUpdate, IPagedCollection<TListItem>> pushToPagedCollection)
        {
            // A collection that is not a PagedCollection counts as empty both before and after, so
            // it never triggers a refresh; pushing a first item into an empty list gives true then
            // false and fires the refresh.
            var wasEmpty = (collection as PagedCollection<TListItem>)?.IsEmpty ?? true;
            pushToPagedCollection(pushedContent, collection);
            var nowEmpty = (collection as PagedCollection<TListItem>)?.IsEmpty ?? true;
            if (wasEmpty != nowEmpty)
                _refreshAvvmStateSubject.OnNext();
        }

        protected virtual async Task<IEnumerable<TListItem>> GetPagingResultAsEnumerableItems(CancellationToken ct, int pageNumber)
        {
            return await GetPagingResultAsItems(ct, pageNumber);
        }

        protected virtual async Task<TListItem[]> GetPagingResultAsItems(CancellationToken ct, int pageNumber)
        {
            // Takes the latest stored page from the replay subject; this is null until a page is
            // stored or after ResetPaging.
            var lastPage = await _lastPagingResultObservable.FirstAsync(ct);

            TPagedData result;
            var isInitialPage = false;
            // Page 0 always restarts from the initial page, even when later pages were loaded, and
            // so does a null stored page.
            if (lastPage == null || pageNumber == 0)
            {
                isInitialPage = true;
                result = await GetInitialPage(ct);

                // A restart that returns nothing while earlier pages exist clears the stored page
                // and yields no items.
                if (result == null && lastPage != null)
                {
                    ResetPaging();
                    return new TListItem[0];
                }
            }
            else
            {
                // When the stored page has no successor, an empty array is returned and
                // GetNextPage is not called.
                if (!HasNextPage(lastPage))
                {
                    return new TListItem[0];
                }

                result = await GetNextPage(ct, lastPage);
            }

            if (result != null)
            {
                // The page is stored before conversion, so the next request continues from it.
                _lastPagingResultObservable.OnNext(result);

                return await GetItemsFromPage(ct, result, isInitialPage);
            }

            return new TListItem[0];
        }

        protected void ResetPaging()
        {

            _lastPagingResultObservable.OnNext(default(TPagedData));
        }

        protected void ManualAvvmRefresh()
        {
            // Reset before triggering, so the refresh loads from the initial page instead of
            // continuing after the last one.
            ResetPaging();
            _manualAvvmRefreshSubject.OnNext(Unit.Default);
        }
    }
}
