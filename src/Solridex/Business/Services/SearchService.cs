/*
 * Serves search requests by passing story, people, reading-list and autocomplete queries to the
 * repository provider. It also keeps a short list of recent free-text search terms through a
 * persister. FindStories either records a plain term as recent, or, when tags are given, adds the
 * tags to the query and records nothing. Recent terms are read back with SafeLoad and written
 * again newest-first.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Contracts;
using Solridex.Business.Extensions;
using Solridex.Business.Repositories;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Patterns.Persistence;


namespace Solridex.Business.Services
{
    public class SearchService : ISearchService
    {
        private readonly IRepositoryProvider _repositoryProvider;
        private readonly IDataPersister<string[]> _recentSearchesPersister;
        
        public SearchService(
            IRepositoryProvider repositoryProvider,
            IDataPersister<string[]> recentSearchesPersister)
        {
            _repositoryProvider = repositoryProvider.Validation().NotNull("repositoryProvider");
            _recentSearchesPersister = recentSearchesPersister.Validation().NotNull("recentSearchesPersister");
        }
        
        public async Task<StoriesData> GetRecommendedStories(CancellationToken ct)
        {
            // Recommended stories are a repository query with the fixed "onboarding" filter and no
            // search term.
            var featuredStories = await _repositoryProvider.GetAllStories(ct, "onboarding", null, null);
            
            return featuredStories;
        }

        public async Task<StoriesData> FindStories(CancellationToken ct, string searchTerm, string filter, params string[] tags)
        {
            var hasTags = !tags.Empty();
            
            // Save search term
            if(!hasTags)
            {
                await AddAndUpdateRecentSearchTerm(ct, searchTerm);
            }
            else
            {
                // Each tag is sent with a leading " #" after the term, so the repository gets one
                // combined query string.
                searchTerm += " #" + tags.JoinBy(" #");
            }

            return await _repositoryProvider.GetAllStories(ct, filter, searchTerm, null);
        }

		public Task<StoriesData> FindStoriesByUrl(CancellationToken ct, string url)
		{
			return _repositoryProvider.GetAllStoriesByUrl(ct, url, "");
		}
		
		public async Task<RecommendedSearchTermsData> GetRecommendedSearchTerms(CancellationToken ct)
		{
			return await _repositoryProvider.GetRecommendedSearchTerms(ct, null);
		}
		
		public async Task<string[]> GetRecentSearchTerms(CancellationToken ct)
		{
			var terms = await _recentSearchesPersister.SafeLoad(ct);
			// A null load becomes an empty array, so callers and the merge in
			// AddAndUpdateRecentSearchTerm never have to handle null.
			return terms ?? new string[0];
		}

		public Task<AutoCompleteSearchData[]> GetQuickSearchResults(CancellationToken ct, string term)
		{
			// Quick search and user search call the same autocomplete endpoint and differ only in
			// the type string they pass.
			return _repositoryProvider.GetAutoCompleteSearchTerms(ct, term, "mixed", null, null);
		}

		public Task<AutoCompleteSearchData[]> GetUserAndFollowingSearchResults(CancellationToken ct, string term, bool? filterOutCurrentUser = null)
		{
			return _repositoryProvider.GetAutoCompleteSearchTerms(ct, term, "following_user", filterOutCurrentUser, null);
		}

		public Task<UserData[]> FindPeople(CancellationToken ct, string searchTerm, int? limit = null, int? offset = null)
		{
			return _repositoryProvider.SearchUsers(ct, searchTerm, null, limit, offset);
		}

		public Task<ReadingListsData> FindReadingLists(CancellationToken ct, string searchTerm)
		{
			return _repositoryProvider.SearchReadingLists(ct, searchTerm, null);
		}

		public Task<ReadingListsData> FindReadingListsByUrl(CancellationToken ct, string url)
		{
			return _repositoryProvider.GetReadingListsByUrl(ct, url);
		}
        
        private async Task AddAndUpdateRecentSearchTerm(CancellationToken ct, string term)
        {
            if(term.HasValueTrimmed() == false)
                return;

            var terms = await GetRecentSearchTerms(ct);
            // Puts the new term first, then removes case-insensitive duplicates so the first copy
            // is kept, then keeps three. For example, "Dogs" added to ["cats","dogs","fish"] gives
            // ["Dogs","cats","fish"].
            var newTerms = new[]{ term }.Concat(terms).Distinct(StringComparer.OrdinalIgnoreCase).Take(3).ToArray();
            
            // The whole list is saved again, replacing the stored array.
            await _recentSearchesPersister.Save(ct, newTerms);
        }
    }
}
