/*
 * Backs a page that adds one or more stories, passed in as the page parameter, to reading lists.
 * The constructor wires two user commands, a SelectedLists collection and a paged Items list
 * loaded by GetReadingLists. When reading lists change, GetRequestedReadingLists reloads them and
 * UpdateReadingListCollection merges the result into Items. The _requestedPages dictionary is the
 * shared state: each successful page load records that page's next URL, which later page loads and
 * reloads depend on.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using Windows.UI.Xaml;
using velneNex.Umbrella;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Equality;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Messaging.Prompt;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using velneNex.Umbrella.Presentation.Messaging;
using velneNex.Umbrella.Services;
using velneNex.Umbrella.Services.Messaging;
using velneNex.Umbrella.Utilities;
using velneNex.Umbrella.Web.Query.Cache;
using Solridex.Business.Contracts;
using Solridex.Business.Extensions;
using Solridex.Presentation.Activities;
using Solridex.Presentation.Extensions;

namespace Solridex.Presentation.Pages.ReadingList
{
    public class AddToReadingListsPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Keyed by page index; the entry for page n holds the next-page URL returned with page n,
        /// which page n+1 needs before it can load. Only pages that returned data get an entry.
        /// </summary>
        readonly IDictionary<int, ReadingListPageInfo> _requestedPages =
            new Dictionary<int, ReadingListPageInfo>();

        public AddToReadingListsPageViewModel()
        {
            // The pagination's pageSize argument is not passed on, so each page index maps to one
            // server page whose size the service decides. Pushed arrays are diffed into Items by
            // UpdateReadingListCollection rather than replacing it.
            Build(bldr => bldr
               .Properties(pb => pb
                   .AttachUserCommand("Create", ct => CreateReadingList(ct))
                   .AttachUserCommand("Submit", ct => Submit(ct))
                   .Attach(SelectedLists, () => new ObservableCollection<ReadingListData>())
                   .AttachAvvmWithPaging<ReadingListData>(
                       "Items",
                       avvmBldr => avvmBldr
                           .ClearOnRemove()
                           .NoCache()
                           .RefreshCachePolicy(CachePolicy.PerRequest)
                           .RefreshAfterNetworkLoss(),
                       paginationBldr => paginationBldr
                           .PageSize(1)
                           .Execute((ct, pageIndex, pageSize) => GetReadingLists(ct, pageIndex))
                           .WithPush(
                               ObserveReadingListChanges(),
                               UpdateReadingListCollection))));
        }

        public bool IsFromLibrary { get { return this.GetParameter<bool>("IsFromLibrary"); } }

        /// <summary>
        /// Unnamed parameter; the fallback to an empty array keeps Library.Contains and
        /// AddStoriesToReadingLists from receiving null.
        /// </summary>
        public string[] StoryIds { get { return this.GetParameter<string[]>() ?? new string[0]; } }

        IDynamicProperty<ObservableCollection<ReadingListData>> SelectedLists { get { return this.GetProperty<ObservableCollection<ReadingListData>>("SelectedLists"); } }

        IObservable<ReadingListData[]> ObserveReadingListChanges()
        {
            // Each change notification triggers a reload of every page requested so far.
            return this.BusinessServices().ReadingList.ObserveReadingListsChanged()
                .SelectManyDisposePrevious((_, ct) => GetRequestedReadingLists(ct));
        }

        void UpdateReadingListCollection(ReadingListData[] updatedReadingLists, ObservableCollection<object> readingListCollection)
        {
            // Identity is the Id alone, compared ignoring case; the placeholder entry with a null
            // Id matches another null-Id entry, so it is neither added again nor removed.
            var comparer = FuncEqualityComparer<ReadingListData>.Create(
                readingList => readingList?.Id,
                StringComparer.OrdinalIgnoreCase);

            var currentReadingLists = readingListCollection.OfType<ReadingListData>().ToArray();
            // Example: current {A, B} and updated {b, C} give toAdd {C} and toRemove {A}; B stays
            // because b matches it. Items that keep their Id are not replaced even if other fields
            // changed, and new items are appended at the end.
            var toAdd = updatedReadingLists.Except(currentReadingLists, comparer).ToArray();
            var toRemove = currentReadingLists.Except(updatedReadingLists, comparer).ToArray();

            foreach (var readingList in toAdd)
            {
                readingListCollection.Add(readingList);
            }

            foreach (var readingList in toRemove)
            {
                readingListCollection.Remove(readingList);
            }
        }

        async Task<ReadingListData[]> GetRequestedReadingLists(CancellationToken ct)
        {
            var readingLists = new List<ReadingListData>();

            // The highest page loaded so far, or 0 when nothing has loaded yet, in which case
            // currentPage is null.
            var pageNumber = _requestedPages.Values.Any() ? _requestedPages.Values.Max(p => p.PageNumber) : 0;
            var currentPage = _requestedPages.GetValueOrDefault(pageNumber);

            // Snapshot, because each GetReadingLists call below writes back into _requestedPages,
            // and changing a dictionary while enumerating it throws.
            var requestedPages = _requestedPages.ToArray();
            for (var i = 0; i < requestedPages.Length; i++)
            {
                var requestedPage = requestedPages[i];
                readingLists.AddRange(await GetReadingLists(ct, requestedPage.Key));
            }

            // currentPage still holds the entry from before the reload, while the lookup returns
            // the fresh one. If the last page had no next URL before but has one now, the
            // following page is fetched too, so entries past the old end appear.
            if (currentPage != null
                && currentPage.NextPageUrl.IsNullOrEmpty()
                && _requestedPages.GetValueOrDefault(pageNumber)?.NextPageUrl.HasValue() == true)
            {
                readingLists.AddRange(await GetReadingLists(ct, pageNumber + 1));
            }

            return readingLists.ToArray();
        }

        async Task<IEnumerable<ReadingListData>> GetReadingLists(CancellationToken ct, int pageNumber)
        {
            var readingListsData = default(ReadingListsData);
            var readingLists = new List<ReadingListData>();

            // When Library.Contains reports false and the page was not opened from the library, an
            // empty ReadingListData with no Id goes first. Submit treats selecting it as a request
            // to add the stories to the library.
            if (pageNumber == 0)
            {
                var containsStories = await this.BusinessServices().Library.Contains(ct, StoryIds);
                if (!IsFromLibrary && !containsStories)
                {
                    readingLists.Add(new ReadingListData());
                }

                readingListsData = await this.BusinessServices().ReadingList.GetForCurrentUser(ct);
            }
            else
            {
                // If the previous page recorded no next URL, nothing is fetched, and an empty
                // result returns without recording this page.
                var previousPageNextUrl = _requestedPages.GetValueOrDefault(pageNumber - 1)?.NextPageUrl;
                if (previousPageNextUrl.HasValue())
                {
                    readingListsData = await this.BusinessServices().ReadingList.GetByUrl(ct, previousPageNextUrl);
                }
            }

            if (readingListsData != null)
            {
                _requestedPages[pageNumber] = new ReadingListPageInfo(pageNumber, readingListsData.NextUrl);
                readingLists.AddRange(readingListsData.Lists.Safe());
            }

            return readingLists.ToArray();
        }

        async Task CreateReadingList(CancellationToken ct)
        {
            // The validator returns true only for names with non-whitespace content.
            var prompt = new PromptViewModel(
                string.Empty,
                listName => AsyncValue.Return(listName.HasValueTrimmed(), Schedulers.Default))
            {
                ServiceLocator = this.ServiceLocator,
                Caption = this.Services().Resources.Get("CreateReadingList_Caption"),
                Text = this.Services().Resources.Get("CreateReadingList_Text"),
                OkText = this.Services().Resources.Get("CreateReadingList_OkText"),
                CancelText = this.Services().Resources.Get("General_Cancel"),
                Type = PromptViewModel.PromptType.Text
            };

            // Only the first result is taken; anything other than Yes creates nothing.
            var result = await this.Services().AsyncMessaging.ShowAsync(prompt).FirstAsync(ct);
            if (result == MessagingResult.Yes)
            {
                var newReadingListName = await prompt.Value;
                await this.BusinessServices().ReadingList.Create(ct, newReadingListName);
            }
        }

        async Task Submit(CancellationToken ct)
        {
            var selectedLists = await this.SelectedLists;
            // A selected entry without an Id, such as the page 0 placeholder, means the stories
            // must go into the library; only Ids with non-whitespace content go to
            // AddStoriesToReadingLists.
            var needsToCreateNewReadingList = selectedLists.Any(item => item.Id.IsNullOrEmpty());
            var idReadingLists = selectedLists.Where(item => item.Id.HasValueTrimmed()).Select(item => item.Id).ToArray();
            var isLibraryPersisted = await this.BusinessServices().Library.GetIsLibraryPersisted(ct);

            if (needsToCreateNewReadingList)
            {
                // Without a persisted library the whole submit stops after the error is shown, so
                // no reading list receives the stories either.
                if (!isLibraryPersisted)
                {
                    await ViewModelBaseExtensions.LogAndDisplayError(this, ct, "AddStoryPart_Submit");
                    return;
                }

                // All stories are fetched at once; if any fetch fails, WhenAll throws and nothing
                // is added.
                var stories = await Task.WhenAll(StoryIds.Select(id => this.BusinessServices().Story.GetStory(ct, id)).ToArray());
                await this.BusinessServices().Library.Add(ct, stories);
            }

            await this.BusinessServices().ReadingList.AddStoriesToReadingLists(ct, StoryIds, idReadingLists);
            // Reached only after the stories were added; an exception above leaves the activity
            // uncompleted.
            await this.GetActivity().Context.Complete(ct);
        }
    }
}
