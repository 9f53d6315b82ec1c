/*
 * View model for a quick-search popup that wires a search component to business services. Terms
 * under three characters are not searched, and an empty term shows the Recommendations property
 * instead. Selecting a result routes by its document type, and submitting a query opens the full
 * search; both then complete the current activity to close the popup. Results combine autocomplete
 * matches with library stories, and recommendations combine recent terms with a few suggested
 * ones.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Components;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Components.Search.Presentation;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Business.Extensions;
using Solridex.Presentation.Activities;

namespace Solridex.Presentation.Content.Search
{
	public class QuickSearchViewModel : ViewModelBase
	{
		[SuppressMessage("velnenex.Usage", "NV0059", Justification = "Cannot override Equals for IGrouping entity")]
		public QuickSearchViewModel()
		{
			Build(b => b
				.SearchComponent<QuickSearchResultViewModel>(sb => sb
					.MinCharactersForSearch(3)
					.Results(sqb => sqb
						.Search((ct, searchTerm) => GetQuickSearchResults(ct, searchTerm))
						.WhenUserSelectValue((ct, selection) => ShowSearchResults(ct, selection))
						.WhenTermIsEmpty(Recommendations)
					)
					.ThrottleSearchTerm(PresentationConstants.SearchTermThrottle)
					.WhenUserSubmitQuery((ct, searchTerm) => SubmitQuery(ct, searchTerm))
					.AdvancedConfiguration()
					.SearchTerm(SearchTerm)
				)
				.Properties(pb => pb
					.Attach<QuickSearchResultViewModel[]>(Recommendations, GetRecommendations)
					.AttachUserCommand("DismissPopup", ct => this.Services().ActivitiesController.RestorePrevious(ct))
				)
			);
		}

		private async Task SubmitQuery(CancellationToken ct, string searchTerm)
		{
			if (searchTerm.HasValueTrimmed())
			{
				await this.Activities().ShowSearch(ct, searchTerm);

				// Completing the activity after navigating closes the popup; whitespace-only input
				// never reaches it, so the popup stays open.
				await this.GetActivity().Context.Complete(ct);
			}
		}

		/// <summary>
		/// Recommendations is filled by GetRecommendations through the Attach call in the
		/// constructor and is what the component shows for an empty term.
		/// </summary>
		private IDynamicProperty<QuickSearchResultViewModel[]> Recommendations => this.GetProperty<QuickSearchResultViewModel[]>();
		private IDynamicProperty<string> SearchTerm => this.GetProperty<string>();

		private async Task ShowSearchResults(
			CancellationToken ct,
			QuickSearchResultViewModel search)
		{
			// Recent and suggested items are built with type "mixed", so they open the full search
			// with their term. Any other type navigates nowhere, but the activity is still
			// completed.
			switch (search.DocumentType)
			{
				case "story":
					await this.Activities().ShowStory(ct, await this.BusinessServices().Story.GetStory(ct, search.Value));
					break;
				case "user":
					// The profile is opened by the fetched user's SafeUsername rather than by the
					// result's Value directly.
					await this.Activities().ShowProfile(ct, (await this.BusinessServices().Profile.GetUser(ct, search.Value)).SafeUsername);
					break;
				case "mixed":
					await this.Activities().ShowSearch(ct, search.Value);
					break;
			}
			
			await this.GetActivity().Context.Complete(ct);
		}

		private IObservable<Unit> ObserveSearchTerm(
			IObservable<string> searchTermSource)
		{
			return searchTermSource
				.Skip(1)
				.DistinctUntilChanged()
				.Throttle(TimeSpan.FromMilliseconds(300), Schedulers.Default)
				.Where(term => term?.Length >= 3 || term.IsNullOrEmpty())
				.DistinctUntilChanged()
				.SelectUnit();
		}

		private async Task<QuickSearchResultViewModel[]> GetQuickSearchResults(CancellationToken ct, string searchTerm)
		{
			// The two service calls run one after the other, so autocomplete results always come
			// before library matches in the combined list.
			var searchResults = (await this.BusinessServices().Search.GetQuickSearchResults(ct, searchTerm))
					.Safe()
					.Select(GetItemViewModel)
					.ToArray();
			var libraryResults = (await this.BusinessServices().Library.FindStories(ct, searchTerm))
					.Safe()
					.Select(GetItemViewModel)
					.ToArray();

			return searchResults
					.Concat(libraryResults.Safe())
					.ToArray();
		}

		private async Task<QuickSearchResultViewModel[]> GetRecommendations(CancellationToken ct)
		{
			var recentSearches = (await this.BusinessServices().Search.GetRecentSearchTerms(ct))
				.Safe()
				.Select(searchTerm => GetItemViewModel(QuickSearchResultType.Recent, searchTerm))
				.ToArray();

			// If the response or its SearchTerms is null, recommended ends up null, which is why
			// the final concat passes it through Safe().
			var recommended = (await this.BusinessServices().Search.GetRecommendedSearchTerms(ct))
				?.SearchTerms
				?.Safe()
				.Select(x => GetItemViewModel(QuickSearchResultType.Suggested, x))
				.Take(3)
				.ToArray();

			return recentSearches.Concat(recommended.Safe()).ToArray();
		}

		private QuickSearchResultViewModel GetItemViewModel(StoryData story)
		{
			// Library stories use the story's Id as Value and "story" as type, which matches the
			// story case in ShowSearchResults.
			return this.CreateItemViewModelTracked(() =>
				new QuickSearchResultViewModel(QuickSearchResultType.Library, story.Title, story.Id, "story", story.Cover));
		}

		private QuickSearchResultViewModel GetItemViewModel(AutoCompleteSearchData search)
		{
			// The server's Type is kept as DocumentType, so it decides which navigation case
			// applies.
			return this.CreateItemViewModelTracked(() =>
				new QuickSearchResultViewModel(QuickSearchResultType.AutoComplete, search.Label, search.Value, search.Type, search.ImageFull));
		}

		private QuickSearchResultViewModel GetItemViewModel(QuickSearchResultType searchType, string search)
		{
			// The term serves as both label and value, with no image.
			return this.CreateItemViewModelTracked(() =>
				new QuickSearchResultViewModel(searchType, search, search, "mixed", null));
		}
	}
}
