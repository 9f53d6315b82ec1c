/*
 * Builds a view model that shows reading-list search results page by page, driven by an observable
 * search term. The "Items" list loads its first page with a fresh search by term, then loads each
 * later page by following the next-page URL that the previous response stored in a shared replay
 * subject. Because of that shared URL, each page request depends on the one before it. The list
 * refreshes when a new term of at least three characters settles after a throttle, and a Share
 * command acts on a single item.
 */
using ApplicationFramework.Presentation;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Presentation.Light;
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using System.Reactive.Disposables;
using velneNex.Umbrella.Concurrency;
using Solridex.Business.Contracts;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Presentation.Light.Extensions;
using Solridex.Presentation.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using velneNex.Umbrella.Web.Query.Cache;
using velneNex.Umbrella.Presentation.Light.Extensions.AVVM.VirtualSource.LinearPaging;

namespace Solridex.Presentation.Content.Search
{
    public class ReadingListsSearchResultsViewModel : ViewModelBase
    {
        public ReadingListsSearchResultsViewModel(IObservable<string> searchTermSource)
        {
            // Holds only the latest next-page URL, so a later page request can read it with
            // FirstAsync; it is disposed together with Subscriptions.
            var pageUrlSubject = new ReplayOneSubject<string>(Schedulers.Default).DisposeWith(Subscriptions);

            // Seeded so that a page read made before any search completes at once instead of
            // waiting for a value.
            pageUrlSubject.OnNext("");

            Build(b => b
                .Properties(pb => pb
                   .AttachViewActivityCommands()
                   .AttachUserCommand<ReadingListData>("Share", async (item, ct) => await this.ShareReadingList(ct, item), null)
                   .AttachAvvmWithLinearPaging(
                       "Items",
                       (ct, pageNumber) => GetReadingLists(ct, pageNumber, searchTermSource, pageUrlSubject),
                       1,
                       10,
                       o => o
                           .NoCache()
                           .ClearOnRemove()
                           .RefreshTrigger(() => GetAndObserveValidSearchTerm(searchTermSource))
                           .RefreshAfterNetworkLoss()
                           .ShowErrorWhenValuePresent(),
                       null
                    )));
        }

        private IObservable<Unit> GetAndObserveValidSearchTerm(IObservable<string> searchTermSource)
        {
            // Skip(1) drops the value seen at subscription, so only later changes refresh the
            // list; the throttle waits for typing to pause, and DistinctUntilChanged stops a
            // repeated term from refreshing again. For example, typing "ab" and then "abc"
            // triggers one refresh, for "abc".
            return searchTermSource
                .Skip(1)
                .Throttle(PresentationConstants.SearchTermThrottle, Schedulers.Default)
                .Where(term => term?.Length >= 3)
                .DistinctUntilChanged()
                .SelectUnit();
        }

        async Task<ParentedItem<ReadingListData, ReadingListsSearchResultsViewModel>[]> GetReadingLists(
            CancellationToken ct,
            int pageNumber,
            IObservable<string> searchTermSource,
            ISubject<string> pageUrlSubject)
        {
            // Reads the current term once for this request; a null or empty term yields an empty
            // page without calling the search service.
            var searchTerm = await searchTermSource.FirstAsync(ct);
            if (searchTerm.IsNullOrEmpty())
            {
                return new ParentedItem<ReadingListData, ReadingListsSearchResultsViewModel>[0];
            }

            try
            {
                // Page zero starts a new search, and that search replaces the stored next-page
                // URL.
                if (pageNumber == 0)
                {
                    return await GetSearchReadingLists(ct, searchTerm, pageUrlSubject);
                }
                else
                {
                    // The URL stored by the previous page's response; if it has no trimmed value,
                    // there are no more pages and an empty array is returned.
                    var url = await pageUrlSubject.FirstAsync(ct);

                    if (url.HasValueTrimmed())
                    {
                        return await GetNextPageSearchReadingLists(ct, url, pageUrlSubject);
                    }
                    return new ParentedItem<ReadingListData, ReadingListsSearchResultsViewModel>[0];
                }
            }
            catch (TaskCanceledException ex)
            {
                // Cancellation is logged as a warning and yields an empty page instead of
                // propagating; other exceptions are not caught here.
                this.Log().WarnIfEnabled(() => nameof(GetReadingLists), ex);
                return new ParentedItem<ReadingListData, ReadingListsSearchResultsViewModel>[0];
            }
        }
        
		async Task<ParentedItem<ReadingListData, ReadingListsSearchResultsViewModel>[]> GetSearchReadingLists(CancellationToken ct, string searchTerm, IObserver<string> pageUrlObserver)
		{
			var results = await this.BusinessServices().Search.FindReadingLists(ct, searchTerm);

            // Publishes the next-page URL, or null when there are no results, for the following
            // page request to pick up.
            pageUrlObserver.OnNext(results?.NextUrl);
            
            return results?.Lists.Safe().Select(AsItem).ToArray();
		}

        async Task<ParentedItem<ReadingListData, ReadingListsSearchResultsViewModel>[]> GetNextPageSearchReadingLists(CancellationToken ct, string url, IObserver<string> pageUrlObserver)
        {
			var results = await this.BusinessServices().Search.FindReadingListsByUrl(ct, url);

            pageUrlObserver.OnNext(results?.NextUrl);

            return results?.Lists.Safe().Select(AsItem).ToArray();
        }

        /// <summary>
        /// Pairs each result with this view model as its parent.
        /// </summary>
        ParentedItem<ReadingListData, ReadingListsSearchResultsViewModel> AsItem(ReadingListData item) => new ParentedItem<ReadingListData, ReadingListsSearchResultsViewModel>(item, this);
    }
}
