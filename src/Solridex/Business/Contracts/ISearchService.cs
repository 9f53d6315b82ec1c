/*
 * Contract for searching reading lists, stories and people, with URL-based follow-up pages,
 * recommendations, quick-search suggestions and recent search terms.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.Business.Contracts {
    /// <remarks/>
    public interface ISearchService {
        Task<ReadingListsData> FindReadingLists(CancellationToken ct, string searchTerm);
        Task<ReadingListsData> FindReadingListsByUrl(CancellationToken ct, string url);
        /// <summary>
        /// params tags adds any number of tags to the search term and filter.
        /// </summary>
        Task<StoriesData> FindStories(CancellationToken ct, string searchTerm, string filter, params string[] tags);
        Task<StoriesData> FindStoriesByUrl(CancellationToken ct, string url);
        Task<StoriesData> GetRecommendedStories(CancellationToken ct);
        Task<RecommendedSearchTermsData> GetRecommendedSearchTerms(CancellationToken ct);
        Task<AutoCompleteSearchData[]> GetQuickSearchResults(CancellationToken ct, string term);
        /// <summary>
        /// filterOutCurrentUser is nullable and may be left unset.
        /// </summary>
        Task<AutoCompleteSearchData[]> GetUserAndFollowingSearchResults(CancellationToken ct, string term, bool? filterOutCurrentUser = null);
        Task<string[]> GetRecentSearchTerms(CancellationToken ct);
        /// <summary>
        /// limit comes before offset here, the reverse of GetStoriesInArchive's offset then limit.
        /// </summary>
        Task<UserData[]> FindPeople(CancellationToken ct, string searchTerm, int? limit = null, int? offset = null);
    }
}
