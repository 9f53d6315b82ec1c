/*
 * Drives a page where the user picks stories and adds them to their library. The constructor
 * creates two replay-one subjects as shared state, holding the next-page URL and the current
 * selection. It passes them to the paged "Items" loader, the toggle command and the add command.
 * Page 0 loads either recommendations or search results, depending on the search term, and later
 * pages follow the stored URL. Selection is matched by story Id, so rebuilt items keep their
 * checked state, and adding is enabled once three or more stories are selected.
 */
using velneNex.Umbrella;
using velneNex.Umbrella.Collections;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Contracts;
using Solridex.Presentation.Extensions;

namespace Solridex.Presentation.Pages.GetStarted
{
	public class GetStartedPageViewModel
			: ViewModelBase
	{
		private IDynamicProperty<string> SearchTerm
		{
			get { return this.GetProperty<string>("SearchTerm"); }
		}

		public GetStartedPageViewModel()
		{
			// Seeded with an empty string, so asking for a later page before any load has stored a
			// URL returns an empty page.
			var pageUrlSubject = new ReplayOneSubject<string>(Schedulers.Default).DisposeWith(Subscriptions);
			pageUrlSubject.OnNext("");

			// Seeded with an empty array, so FirstAsync in the loaders and commands completes at
			// once and the add command starts disabled.
			var selectedStoriesSubject = new ReplayOneSubject<RecommendedStoryViewModel[]>(Schedulers.Default).DisposeWith(Subscriptions);
			selectedStoriesSubject.OnNext(new RecommendedStoryViewModel[0]);

			Build(b => b.Properties(pb => pb
							.Apply(prop => prop.Attach<string>("RecommendedSearchTermWatermark", GetAndObserveRecommendedSearchTermWaterMark))
							.Apply(prop => prop.AttachUserCommand("AddToLibrary",
												() => ObserveCanAddToLibrary(selectedStoriesSubject),
												ct => AddSelectedStoriesToLibrary(ct, selectedStoriesSubject)))
							.Apply(prop => prop.AttachUserCommand<RecommendedStoryViewModel>("ToggleSelectStory",
												(item, ct) => ToggleSelectStory(ct, item, selectedStoriesSubject)))
							.Apply(prop => prop.Attach<string>(SearchTerm, () => string.Empty))
							.Apply(prop => prop.AttachAvvmWithLinearPaging<RecommendedStoryViewModel>("Items",
												(ct, pageNumber) => GetStories(ct, pageNumber, pageUrlSubject, selectedStoriesSubject),
												1,
												10,
												ib =>
												ib.NoCache()
												 .ClearOnRemove()
												 .RefreshTrigger(ObserveSearchTerm)
												 .RefreshAfterNetworkLoss()
												 .ShowErrorWhenValuePresent())))
			);
		}

		private IObservable<Unit> ObserveSearchTerm()
		{
			// Skip(1) drops the initial value so the list is not refreshed at startup. After 300
			// ms of quiet, only terms of three or more characters, or an empty term, pass. For
			// example "ca" is ignored, "cat" refreshes, and clearing to "" refreshes back to
			// recommendations.
			return SearchTerm.Value.Skip(1).DistinctUntilChanged().Throttle(TimeSpan.FromMilliseconds(300), Schedulers.Default).Where(term => term?.Length >= 3 || term.IsNullOrEmpty()).SelectUnit();
		}

		private async Task<RecommendedStoryViewModel[]> GetStories(CancellationToken ct, int pageNumber, ISubject<string> pageUrlSubject, ISubject<RecommendedStoryViewModel[]> selectedStoriesSubject)
		{
			// Page 0 is a fresh load: the trimmed search term picks search or recommendations, and
			// either one overwrites the stored next URL.
			if (pageNumber == 0)
			{
				var searchTerm = await SearchTerm;
				if (searchTerm.HasValueTrimmed())
				{
					return await GetSearchStories(ct, searchTerm, pageUrlSubject, selectedStoriesSubject);
				}
				else
				{
					return await GetRecommendedStories(ct, pageUrlSubject, selectedStoriesSubject);
				}
			}
			else
			{
				// Later pages follow the URL saved by the previous load; a blank URL ends paging
				// with an empty page.
				var url = await pageUrlSubject.FirstAsync(ct);
				if (url.HasValueTrimmed())
				{
					return await GetNextPageSearchStories(ct, url, pageUrlSubject, selectedStoriesSubject);
				}

				return new RecommendedStoryViewModel[0];
			}
		}

		private async Task AddSelectedStoriesToLibrary(CancellationToken ct, IObservable<RecommendedStoryViewModel[]> selectedStoriesSource)
		{
			var selectedStories = await selectedStoriesSource.FirstAsync(ct);
			var libraryStories = selectedStories.Select(item => item.Story).ToArray();

			await this.BusinessServices().Library.Add(ct, libraryStories);
			// The activity is completed only after Library.Add returns, so a failing add leaves
			// the user on this page.
			await this.GetActivity().Context.Complete(ct);
		}

		private IObservable<bool> ObserveCanAddToLibrary(IObservable<RecommendedStoryViewModel[]> selectedStoriesSource)
		{
			// Emits again on every selection change, e.g. two selected gives false and a third
			// gives true.
			return selectedStoriesSource.Select(x => x.Count() >= 3);
		}

		private async Task ToggleSelectStory(CancellationToken ct, RecommendedStoryViewModel story, ISubject<RecommendedStoryViewModel[]> selectedStoriesSubject)
		{
			// The item's own flag flips at once, while the shared list below is what the add
			// command and later page loads read.
			story.IsSelected = !story.IsSelected;

			var selectedStories = (await selectedStoriesSubject.FirstAsync(ct)).ToList();
			// Membership is by story Id, so a story rebuilt by a refresh is still found here if
			// the same story was selected earlier.
			if (selectedStories.Any(item => item.Story.Id == story.Story.Id))
			{
				selectedStories.RemoveAll(item => item.Story.Id == story.Story.Id);
			}
			else
			{
				selectedStories.Add(story);
			}
			// A new array is pushed rather than mutating the old one, so subscribers to the
			// replayed value see the change.
			selectedStoriesSubject.OnNext(selectedStories.ToArray());
		}

		private IObservable<string> GetAndObserveRecommendedSearchTermWaterMark()
		{
			var index = 0;
			var searchWatermark = this.Resources().GetString(resourceKey: "GetStarted_SearchWatermark");
			// Fetches the terms once, then every 2 seconds formats the resource text with the next
			// term.
			return Observable.FromAsync(GetRecommendedSearchTerms).SelectManyDisposePrevious(searchTerms =>
				Observable.Interval(TimeSpan.FromSeconds(2), Schedulers.Default)
				 .Select(_ => searchWatermark.InvariantCultureFormat(searchTerms[index])).Do(_ => index = (index + 1 < searchTerms.Length) ? ++index : 0));
		}

		private async Task<string[]> GetRecommendedSearchTerms(CancellationToken ct)
		{
			var recommendedSearchTermsData = await this.BusinessServices().Search.GetRecommendedSearchTerms(ct);
			return recommendedSearchTermsData.SearchTerms;
		}

		private async Task<RecommendedStoryViewModel[]> GetRecommendedStories(CancellationToken ct, IObserver<string> pageUrlObserver, IObservable<RecommendedStoryViewModel[]> selectedStoriesSource)
		{
			var storiesData = await this.BusinessServices().Search.GetRecommendedStories(ct);

			// The next URL is stored before reading the selection, so the following page request
			// continues from this result.
			pageUrlObserver.OnNext(storiesData.NextUrl);

			var selectedStories = await selectedStoriesSource.FirstAsync(ct);
			// Each story becomes an item whose selected state comes from the selection as it is
			// now.
			return storiesData.Stories.Safe().Distinct().Select(story => GetItemViewModel(story, selectedStories)).ToArray();
		}

		private async Task<RecommendedStoryViewModel[]> GetSearchStories(CancellationToken ct, string searchTerm, IObserver<string> pageUrlObserver, IObservable<RecommendedStoryViewModel[]> selectedStoriesSource)
		{
			// Same flow as the recommended load, but against a search for the term.
			var storiesData = await this.BusinessServices().Search.FindStories(ct, searchTerm, "onboarding", new string[0]);

			pageUrlObserver.OnNext(storiesData.NextUrl);

			var selectedStories = await selectedStoriesSource.FirstAsync(ct);
			return storiesData.Stories.Safe().Distinct().Select(story => GetItemViewModel(story, selectedStories)).ToArray();
		}

		private async Task<RecommendedStoryViewModel[]> GetNextPageSearchStories(CancellationToken ct, string url, IObserver<string> pageUrlObserver, IObservable<RecommendedStoryViewModel[]> selectedStoriesSource)
		{
			// Loads the stored URL directly and replaces it with the response's next URL, so each
			// page moves the cursor forward.
			var storiesData = await this.BusinessServices().Search.FindStoriesByUrl(ct, url);
			
			pageUrlObserver.OnNext(storiesData.NextUrl);

			var selectedStories = await selectedStoriesSource.FirstAsync(ct);
			return storiesData.Stories.Safe().Distinct().Select(story => GetItemViewModel(story, selectedStories)).ToArray();
		}

		private RecommendedStoryViewModel GetItemViewModel(StoryData story, RecommendedStoryViewModel[] selectedStories)
		{
			// Matching by Id against the selection keeps previously chosen stories checked after a
			// refresh or a new page.
			return this.CreateItemViewModelTracked(() => new RecommendedStoryViewModel(story) { IsSelected = selectedStories.Safe().Any(item => item.Story.Id == story.Id) });
		}
	}
}
