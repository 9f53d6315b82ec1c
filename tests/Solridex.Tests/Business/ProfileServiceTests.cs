/*
 * Reads a seeded writer's activity once with a count of 50 and uses those ids as the expected
 * order. It then checks three results against that order. GetFilteredActivity with 3 and 1 gives
 * the first three items and still has more. Following its NextUrl with 100 gives everything after
 * those three. GetFilteredActivity with 1 and 2 gives the first two items.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Patterns.IoC;
using Solridex.Business.Contracts;
using Solridex.Tests.Framework;
using Xunit;

namespace Solridex.Tests.Business
{
	/// <summary>
	/// The profile's activity list (ProfileService.GetFilteredActivity) against the story-server
	/// stand-in: it follows the feed's next URLs until enough items are read and merges the pages.
	/// </summary>
	[Collection(ServerCollection.Name)]
	public sealed class ProfileServiceTests : IDisposable
	{
		private readonly Container _core;
		private readonly CancellationToken _ct = CancellationToken.None;

		public ProfileServiceTests(StoryHubServer server)
		{
			_core = AppCore.Create();
		}

		public void Dispose()
		{
			_core.Dispose();
		}

		[Fact]
		public async Task FilteredActivity_ReadsPagesUntilEnoughItems_AndMergesThem()
		{
			var profile = _core.Resolve<IProfileService>();
			// More than four items are required below, so the three-item slice leaves at least two
			// for the continuation to read.
			var all = (await profile.GetActivity(_ct, "alice_writes", 50)).Feeds.Select(f => f.Id).ToArray();

			var three = await profile.GetFilteredActivity(_ct, "alice_writes", 3, 1);
			// The continuation starts at the URL the first call returned, so its items must be
			// exactly all.Skip(3), with nothing repeated or dropped at the seam.
			var rest = await profile.GetFilteredActivityFromUrl(_ct, three.NextUrl, 100);
			var onePage = await profile.GetFilteredActivity(_ct, "alice_writes", 1, 2);

			Assert.True(all.Length > 4);
			Assert.Equal(all.Take(3), three.Feeds.Select(f => f.Id));
			Assert.True(three.HasMore);
			Assert.Equal(all.Skip(3), rest.Feeds.Select(f => f.Id));
			// With 100 asked, the continuation reaches the end: no next URL, no more, and for
			// example 4 items if the writer has 7.
			Assert.Equal(new object[] { null, false, all.Length - 3 }, new object[] { rest.NextUrl, rest.HasMore, rest.Feeds.Length });
			Assert.Equal(all.Take(2), onePage.Feeds.Select(f => f.Id));
		}
	}
}
