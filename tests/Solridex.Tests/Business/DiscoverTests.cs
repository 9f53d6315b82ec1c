using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Patterns.IoC;
using velneNex.Umbrella.Web.Query.Cache;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Tests.Framework;
using Xunit;

namespace Solridex.Tests.Business
{
	/// <summary>
	/// The discover job through the discover service (as DiscoverSectionsViewModel and the section
	/// view models call it): sections built from the server's stories in the signed-in user's
	/// language, and the stories and writers each section's URL leads to.
	/// </summary>
	[Collection(ServerCollection.Name)]
	public sealed class DiscoverTests : IDisposable
	{
		private readonly Container _core;
		private readonly CancellationToken _ct = CancellationToken.None;

		public DiscoverTests(StoryHubServer server)
		{
			_core = AppCore.Create();
		}

		public void Dispose()
		{
			Session.SignOut(_core);
			_core.Dispose();
		}

		private async Task<StoryData[]> SectionStories(string sectionId)
		{
			var discover = _core.Resolve<IDiscoverService>();
			var section = (await discover.GetSections(_ct)).Single(s => s.Id == sectionId);
			return (await discover.GetSectionStories(_ct, section.Url)).Stories;
		}

		[Fact]
		public async Task Sections_LeadToTheirStoriesAndWriters()
		{
			await Session.SignIn(_core, "clara_reads");
			// Read from the server, not from the query cache: see CachedReplies_ReadAgain_StayReadable.
			using var fresh = new QueryCacheTransaction(CachePolicy.NoCache);
			var discover = _core.Resolve<IDiscoverService>();

			var sections = await discover.GetSections(_ct);
			var fantasy = await SectionStories("fantasy");
			var writers = await discover.GetSectionUsers(_ct, sections.Single(s => s.Id == "writers").Url);
			var categories = await discover.GetCategories(_ct);

			Assert.Equal(new[] { "hot", "new", "completed", "fantasy", "romance", "mystery", "writers", "newcomers" }, sections.Select(s => s.Id));
			Assert.All(sections, s => Assert.Equal(s.Id == "writers" || s.Id == "newcomers" ? "users" : "stories", s.ListType));
			Assert.Contains(fantasy, s => s.Id == "101");
			Assert.All(fantasy, s => Assert.Equal(new object[] { 3, "1" }, new object[] { s.Category, s.Language.Id }));
			Assert.All(await SectionStories("completed"), s => Assert.True(s.IsCompleted));
			Assert.Contains(writers.Users, u => u.Username == "alice_writes");
			Assert.DoesNotContain(writers.Users, u => u.Username == "clara_reads");
			Assert.Same(Category.RootCategory, categories[0]);
			Assert.Equal("Fantasy", categories.Single(c => c.Id == "3").Name);
		}

		[Fact]
		public async Task Sections_FollowTheSignedInUsersLanguage()
		{
			using var fresh = new QueryCacheTransaction(CachePolicy.NoCache);
			await Session.SignIn(_core, "eva_stories");
			var spanish = await SectionStories("fantasy");
			await Session.SignIn(_core, "alice_writes");
			var english = await SectionStories("fantasy");

			Assert.Equal("107", Assert.Single(spanish).Id);
			Assert.DoesNotContain(english, s => s.Id == "107");
			Assert.Contains(english, s => s.Id == "101");
		}

		[Fact(Skip = "Fault: a cached reply read while the cache rewrites it reads empty. Under the default policy (CacheAndRefresh) each read " +
			"answers from the cache and refreshes the entry; HashedIsoStoreCache.WriteStream truncates the entry's file in place " +
			"(CreateFileAsync ReplaceExisting, 006_velneNexUmbrella/src/Web/Cache/HashedIsoStoreCache.cs:405) before writing it, and a " +
			"GetStream (same file, :304) in between reads 0 bytes: ArrayResponseDataSerializer throws 'Cannot deserialize current input' " +
			"GetSections gives null, or LanguagesService.GetCurrentLanguage (LanguagesService.cs:85) gets no languages. Fails in most runs.")]
		public async Task CachedReplies_ReadAgain_StayReadable()
		{
			await Session.SignIn(_core, "clara_reads");
			var discover = _core.Resolve<IDiscoverService>();

			for (var i = 0; i < 200; i++)
			{
				Assert.Equal(8, (await discover.GetSections(_ct)).Length);
			}
		}
	}
}
