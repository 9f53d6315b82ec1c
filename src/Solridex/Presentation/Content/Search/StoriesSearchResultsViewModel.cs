/*
 * Drives a paged story search with refine tags. The search term stream feeds three things: a
 * validity flag for terms of three or more characters, a reset of the tag list to empty on each
 * new term, and refresh triggers for the paged Items list. The first page is fetched by term plus
 * selected tag names, and its tags fill an empty tag list. Later pages follow the next-page URL
 * that each response publishes into a shared one-value replay subject. Adding or selecting a tag
 * pushes a new tag array, and that array triggers a refresh.
 */
using ApplicationFramework.Presentation;
using velneNex.Umbrella;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using velneNex.Umbrella.Presentation.Messaging.Prompt;
using velneNex.Umbrella.Services.Messaging;
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Contracts;
using Solridex.Presentation.Extensions;

namespace Solridex.Presentation.Content.Search
{
    public class StoriesSearchResultsViewModel : ViewModelBase
    {
        public StoriesSearchResultsViewModel(IObservable<string> searchTermSource)
        {
            // Holds the next-page URL from the latest response, and only the latest value is
            // replayed. It is seeded with an empty string so that a later-page read before any
            // search finds a blank URL and returns no items.
            var pageUrlSubject = new ReplayOneSubject<string>(Schedulers.Default).DisposeWith(this.Subscriptions);
            pageUrlSubject.OnNext(string.Empty);

            Build(
                builder =>
                builder
                    .Properties(
                        p => p
                            .AttachViewActivityCommands()
                            .Attach(
                                this.Tags,
                                () => GetAndObserveTags(searchTermSource))
                            .AttachUserCommand(
                                "AddTag",
                                ct => AddTag(ct))
                            .AttachUserCommand<StoryData>(
                                "Share",
                                (item, ct) => this.ShareStory(ct, item))
                            .AttachAddToCommand(new string[0])
                            .Attach(
                                "IsSearchTermValid",
                                () =>
                                searchTermSource
                                    .Select(term => term.Count() >= 3)
                                    .Throttle(PresentationConstants.SearchTermThrottle, Schedulers.Default))
                            .AttachAvvmWithLinearPaging(
                                "Items",
                                (ct, pageNumber) => GetStories(ct, pageNumber, searchTermSource, pageUrlSubject),
                                1,
                                10,
                                pageable => pageable
                                    .NoCache()
                                    .ClearOnRemove()
                                    .RefreshTrigger(() => ObserveRefreshTags(searchTermSource))
                                    .RefreshAfterNetworkLoss()
                                    .ShowErrorWhenValuePresent())));
        }

        /// <summary>
        /// Maps every search term emission to a fresh empty array, so each new term clears the
        /// refine tags. GetFirstStories then refills them from the next first-page response.
        /// </summary>
        private IObservable<RefineTagViewModel[]> GetAndObserveTags(IObservable<string> searchTermSource)
        {
            return
                searchTermSource
                    .Select(_ => new RefineTagViewModel[] { });
        }

        /// <summary>
        /// The prompt's OK action is enabled only when the entered text has non-whitespace content.
        /// Cancelling or dismissing returns before any tag change.
        /// </summary>
        private async Task AddTag(CancellationToken ct)
        {
            PromptViewModel viewModel = new PromptViewModel(
                canExecuteOk: tag => AsyncValue.Return(tag.HasValueTrimmed(), Schedulers.Default))
            {
                ServiceLocator = this.ServiceLocator,
                Caption = this.Services().Resources.Get("AddTag_Caption"),
                Text = this.Services().Resources.Get("AddTag_Text"),
                Type = PromptViewModel.PromptType.Text,
                CancelText = this.Services().Resources.Get("AddTag_Cancel"),
                OkText = this.Services().Resources.Get("AddTag_Ok")
            };

            MessagingResult result = await this.Services().AsyncMessaging.ShowAsync(viewModel)
                                               .FirstAsync(ct);

            if (result != MessagingResult.Ok)
            {
                return;
            }

            string newTag = await viewModel.Value;

            RefineTagViewModel[] tags = await this.Tags;

            // Matching uses SafeEquals on TagName. An existing tag is selected in place rather
            // than duplicated, and a new name is appended as a tracked view model that starts
            // selected.
            if (tags.Any(item => item.TagName.SafeEquals(newTag)))
            {
                tags.Where(item => item.TagName.SafeEquals(newTag))
                    .ForEach(item => item.IsSelected = true);
            }
            else
            {
                tags = tags.Concat(
                    this.CreateItemViewModelTracked(() => new RefineTagViewModel(newTag) { IsSelected = true })
                ).ToArray();
            }

            // Pushing the array, even the unchanged one, makes ObserveSelectedTags re-subscribe.
            // Because a tag is now selected, it emits at once and refreshes Items with the tag
            // filter.
            this.Tags.Value.OnNext(tags);
        }

        private IDynamicProperty<RefineTagViewModel[]> Tags
        {
            get { return this.GetProperty<RefineTagViewModel[]>("Tags"); }
        }

        /// <summary>
        /// Items reloads when tag selection changes or a new valid search term settles.
        /// </summary>
        private IObservable<Unit> ObserveRefreshTags(IObservable<string> searchTermSource)
        {
            return Observable.Merge(
                ObserveSelectedTags(),
                GetAndObserveValidSearchTerm(searchTermSource),
				Schedulers.Default);
        }

        /// <summary>
        /// The first emission is skipped. Later terms are throttled, kept only when at least three
        /// characters long (null fails the check), and deduplicated. For example, typing "ca" then
        /// "cat" triggers once for "cat", and retyping "cat" after a pause does not trigger again.
        /// </summary>
        private IObservable<Unit> GetAndObserveValidSearchTerm(IObservable<string> searchTermSource)
        {
            return searchTermSource
                .Skip(1)
                .Throttle(PresentationConstants.SearchTermThrottle, Schedulers.Default)
                .Where(term => term?.Length >= 3)
                .DistinctUntilChanged()
                .SelectUnit();
        }

        /// <summary>
        /// For each tag array, this merges every tag's IsSelected change notifications. It also
        /// emits once immediately if any tag in the array is already selected. Arrays filled from
        /// search results start unselected, so loading them does not start another reload.
        /// </summary>
        private IObservable<Unit> ObserveSelectedTags()
        {
            return this.Tags.Value.SelectMany(
                tags =>
                Observable.Merge(
                    tags.Select(
                        tag => tag
                            .ObserveProperty(nameof(RefineTagViewModel.IsSelected))
                            .SelectUnit()))
                    .Merge(tags.Any(tag => tag.IsSelected) ? Observable.Return(Unit.Default, Schedulers.Default) : Observable.Never<Unit>()));
        }

        /// <summary>
        /// Reads the current term from the source. A null or empty term yields an empty page
        /// without calling the search service.
        /// </summary>
        private async Task<ParentedItem<StoryData, StoriesSearchResultsViewModel>[]> GetStories(CancellationToken ct, int pageNumber, IObservable<string> searchTermSource, ISubject<string> pageUrlSubject)
        {
            string searchTerm = await searchTermSource.FirstAsync(ct);
            if (searchTerm.IsNullOrEmpty())
            {
                return new ParentedItem<StoryData, StoriesSearchResultsViewModel>[0];
            }
            try
            {
                // Page zero starts a new search and resets the stored next-page URL. Any other
                // page number continues from the URL saved by the previous response.
                if (pageNumber == 0)
                {
                    var stories = await this.GetFirstStories(ct, pageUrlSubject, searchTerm);
                    return stories;
                }
                else
                {
                    var stories = await this.GetPagedStories(ct, pageUrlSubject);
                    return stories;
                }
            }
            catch (TaskCanceledException ex)
            {
                this.Log().WarnIfEnabled(() => nameof(GetStories), ex);
                return new ParentedItem<StoryData, StoriesSearchResultsViewModel>[0];
            }
        }

        /// <summary>
        /// A blank or whitespace URL means the last response had no further page. The method then
        /// returns an empty page and makes no request.
        /// </summary>
        private async Task<ParentedItem<StoryData, StoriesSearchResultsViewModel>[]> GetPagedStories(CancellationToken ct, ISubject<string> pageUrlSubject)
        {
            string url = await pageUrlSubject.FirstAsync(ct);
            if (url.HasValueTrimmed())
            {
                var storiesFromUrl = await this.GetNextPageSearchStories(ct, url, pageUrlSubject);
                return storiesFromUrl.Select(CreateItemViewModel).ToArray();
            }
            return new ParentedItem<StoryData, StoriesSearchResultsViewModel>[0];
        }

        private async Task<ParentedItem<StoryData, StoriesSearchResultsViewModel>[]> GetFirstStories(CancellationToken ct, ISubject<string> pageUrlSubject, string searchTerm)
        {

            // The tag snapshot is taken before the search, so the request filters by the tags
            // selected at that moment.
            var tags = await this.Tags;
            var stories = await this.GetStoriesWithTags(ct, pageUrlSubject, searchTerm, tags);
            // Tags come from the response only when the list is empty, which happens after a new
            // term resets it. This keeps the tags a user added or selected from being replaced by
            // later first-page loads.
            if (tags.Empty() && stories?.Tags != null)
            {
                this.Tags.Value
                    .OnNext(GetRefineTagViewModels(stories?.Tags));
            }

            return stories?.Stories.Safe().ToArray().Select(CreateItemViewModel).ToArray();

        }

        private async Task<StoriesData> GetStoriesWithTags(CancellationToken ct, IObserver<string> pageUrlSubject, string searchTerm, RefineTagViewModel[] tags)
        {
            // Only selected tags are sent. A null tag array is treated as empty, giving an
            // unfiltered search.
            string[] selectedTagNames = tags.Safe().Where(item => item.IsSelected).Select(item => item.TagName).ToArray();

            var stories = await this.GetSearchStories(ct, searchTerm, selectedTagNames, pageUrlSubject);
            return stories;
        }

        /// <summary>
        /// Each tag name becomes a tracked RefineTagViewModel that starts unselected. A null input
        /// gives an empty array.
        /// </summary>
        public RefineTagViewModel[] GetRefineTagViewModels(TagData[] tags)
        {
            return tags
                   .Safe()
                   .Select(tag => this.CreateItemViewModelTracked(() => new RefineTagViewModel(tag.Name)))
                   .ToArray();
        }

        private async Task<StoriesData> GetSearchStories(CancellationToken ct, string searchTerm, string[] tags, IObserver<string> pageUrlObserver)
        {
            // The search term and tag names are passed to FindStories, with null as the second
            // argument.
            var data = await this.BusinessServices().Search.FindStories(ct,
                searchTerm,
                null,
                tags);

            // Publishes the response's next-page URL, or null when there is no data.
            // GetPagedStories reads this value for the following page.
            pageUrlObserver.OnNext(data?.NextUrl);
            return data;
        }

        private async Task<StoryData[]> GetNextPageSearchStories(CancellationToken ct, string url, IObserver<string> pageUrlObserver)
        {
            var data = await this.BusinessServices().Search.FindStoriesByUrl(ct, url);
            // Each page advances the stored URL, so paging walks the chain of next URLs until one
            // is blank.
            pageUrlObserver.OnNext(data?.NextUrl);
            return data?.Stories;
        }

        private ParentedItem<StoryData, StoriesSearchResultsViewModel> CreateItemViewModel(StoryData item)
        {
            // Pairs each story with this view model as its parent.
            return new ParentedItem<StoryData, StoriesSearchResultsViewModel>(item, this);
        }
    }
}
