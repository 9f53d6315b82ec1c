/*
 * Runs the search service against the shared StoryHubServer from the server collection. Each test
 * resolves services from its own container made by AppCore.Create and disposed afterwards. The
 * tests check paging by next URL and by offset, recent search terms persisted across containers,
 * the autocomplete reply, and how error replies turn into typed client exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Patterns.IoC;
using velneNex.Umbrella.Patterns.Persistence;
using velneNex.Umbrella.Web.Query.Cache;
using Solridex.Business.Contracts;
using Solridex.Business.Extensions;
using Solridex.Business.Repositories;
using Solridex.Business.Services;
using Solridex.Tests.Framework;
using Xunit;

namespace Solridex.Tests.Business
{
	/// <summary>
	/// The search service against the story-server stand-in, paged the ways its view models page
	/// it (story results by the replies' next URLs, people by offset), and the recent searches it
	/// keeps on disk.
	/// </summary>
	[Collection(ServerCollection.Name)]
	public sealed class SearchServiceTests : IDisposable
	{
		private readonly StoryHubServer _server;
		/// <summary>
		/// xUnit makes a new instance for each test, so every test gets a fresh container, and
		/// Dispose releases it.
		/// </summary>
		private readonly Container _core;
		private readonly CancellationToken _ct = CancellationToken.None;

		public SearchServiceTests(StoryHubServer server)
		{
			_server = server;
			_core = AppCore.Create();
		}

		public void Dispose()
		{
			_core.Dispose();
		}

		private ISearchService Search() => _core.Resolve<ISearchService>();

		[Fact]
		public async Task StoryResults_FollowTheNextUrls_ToTheLastPage_WithoutGapsOrRepeats()
		{
			var search = Search();
			var unpaged = await search.FindStories(_ct, "", null);

			// Starts from a first page of 3 stories. GetAllPages then keeps calling
			// FindStoriesByUrl with each page's next URL until a page has none.
			var pages = await search.FindStoriesByUrl(_ct, _server.BaseUri + "/api/v3/stories?limit=3").GetAllPages(_ct, search.FindStoriesByUrl);

			Assert.True(unpaged.Stories.Length > 6);
			// This is rounding-up division: 7 stories give (7 + 2) / 3 = 3 pages.
			Assert.Equal((unpaged.Stories.Length + 2) / 3, pages.Length);
			// The last page is skipped here because it may hold fewer than 3 stories.
			Assert.All(pages.SkipLast(1), page => Assert.Equal(3, page.Stories.Length));
			Assert.All(pages, page => Assert.Equal(unpaged.Total, page.Total));
			Assert.False(pages.Last().HasNextPageUrl());
			// Comparing ids in order against the unpaged result proves that no story is missing or
			// repeated across pages.
			Assert.Equal(unpaged.Stories.Select(s => s.Id), pages.SelectMany(p => p.Stories).Select(s => s.Id));
			Assert.All(pages.SelectMany(p => p.Stories), s => Assert.NotNull(s.User.Username));
		}

		[Fact]
		public async Task PeopleResults_PageByOffset_UntilAShortPage()
		{
			var search = Search();
			var everyone = await search.FindPeople(_ct, "", 100, 0);
			var paged = new List<UserData>();

			// The loop has no bound and ends on a page shorter than 2. When the user count is
			// even, that page is empty.
			for (var offset = 0; ; offset += 2)
			{
				var page = await search.FindPeople(_ct, "", 2, offset);
				paged.AddRange(page);
				if (page.Length < 2) break;
			}

			// Other tests sign new users up on the shared server: the seeded five are among them.
			Assert.Superset(new HashSet<string> { "alice_writes", "bookworm_ben", "clara_reads", "dan_ink", "eva_stories" }, everyone.Select(u => u.Username).ToHashSet());
			Assert.Equal(everyone.Select(u => u.Username), paged.Select(u => u.Username));
		}

		[Fact]
		public async Task StorySearches_KeepTheLastThreeDistinctTerms_AcrossInstances()
		{
			var search = Search();
			// Clears the stored terms so searches from earlier runs do not affect the expected
			// list.
			await _core.ResolveNamed<IDataPersister<string[]>>("RecentSearches").Remove(_ct);
			// Per the assertion below, "Lantern" displaces "lantern" as the newest entry, the
			// whitespace-only term is not kept, and "sea" falls off the end.
			foreach (var term in new[] { "sea", "harbour", "lantern", "ghost", "Lantern", "   " })
			{
				await search.FindStories(_ct, term, null);
			}

			// The tagged search for "girl" is absent from the expected terms, so this test expects
			// it not to be recorded.
			var tagged = await search.FindStories(_ct, "girl", null, "lighthouse");

			// A second container reads the terms back, which shows they outlive the instance that
			// stored them.
			using (var restarted = AppCore.Create())
			{
				Assert.Equal(new[] { "Lantern", "ghost", "harbour" }, await restarted.Resolve<ISearchService>().GetRecentSearchTerms(_ct));
			}

			Assert.Equal("101", Assert.Single(tagged.Stories).Id);
		}

		/// <summary>The autocomplete reply is a bare JSON array, read by its own array wrapper.</summary>
		[Fact]
		public async Task QuickSearchResults_ReadTheAutocompleteArray()
		{
			// The using declaration keeps CachePolicy.NoCache in force until the method ends.
			using var fresh = new QueryCacheTransaction(CachePolicy.NoCache);

			var results = await Search().GetQuickSearchResults(_ct, "lan");

			Assert.Contains(results, r => r.Type == "story" && r.Value == "101" && r.Label == "The Lantern Keeper");
		}

		[Fact]
		public async Task ErrorReplies_BecomeClientExceptions_CarryingTheReadReply()
		{
			var provider = _core.Resolve<IRepositoryProvider>();

			// The exception's type argument is the reply type the request reads. The test expects
			// the error body to be parsed into that type.
			var array = await Assert.ThrowsAsync<SolridexClientException<StoryArrayResponseData>>(() => provider.GetRecommendedStories(_ct, "999"));
			var user = await Assert.ThrowsAsync<SolridexClientException<UserData>>(() => provider.GetUser(_ct, "nobody_here"));

			Assert.Equal("Story not found.", array.Message);
			// The error body read as an array reply leaves Items null.
			Assert.Null(((StoryArrayResponseData)array.Response).Items);
			Assert.Equal(1020, array.Response.GetErrorCode());
			Assert.Equal("UserNotFound", user.Response.ErrorType);
			Assert.True(user.Response.IsAuthenticationError());
		}
	}
}
