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
			// Read from the server, not from the query cache.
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

		/// <summary>
		/// A cached reply read while a refresh rewrites its entry gives the reply, not an empty
		/// entry (HashedIsoStoreCache.WriteStream replaces the entry on commit).
		/// </summary>
		[Fact]
		public async Task CachedReplies_ReadWhileRewritten_StayReadable()
		{
			await Session.SignIn(_core, "clara_reads");
			var discover = _core.Resolve<IDiscoverService>();
			Func<CachePolicy, Task<int>> read = async policy =>
			{
				using (new QueryCacheTransaction(policy))
				{
					return (await discover.GetSections(_ct)).Length;
				}
			};
			await read(CachePolicy.NoCache);

			for (var i = 0; i < 100; i++)
			{
				var counts = await Task.WhenAll(Task.Run(() => read(CachePolicy.NoCache)), Task.Run(() => read(CachePolicy.CacheOnly)));
				Assert.Equal(new[] { 8, 8 }, counts);
			}
		}
	}
}
