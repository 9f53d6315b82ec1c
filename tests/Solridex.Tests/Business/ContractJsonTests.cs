/*
 * Checks that feed replies survive a trip through the registered ISerializer. The first test
 * serializes and deserializes a user's activity feed from the server and compares the two field by
 * field. The second parses hand-written JSON to show what missing keys and unmatched type names
 * become.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Patterns.IoC;
using velneNex.Umbrella.Patterns.Serialization;
using Solridex.Business.Contracts;
using Solridex.Business.Extensions;
using Solridex.Business.Repositories;
using Solridex.Tests.Framework;
using Xunit;

namespace Solridex.Tests.Business
{
	/// <summary>
	/// Replies of the story-server stand-in read by the app's repository calls, written back and
	/// read again by the contracts' generated serializers through the registered ISerializer (as
	/// the query cache keeps them).
	/// </summary>
	[Collection(ServerCollection.Name)]
	public sealed class ContractJsonTests
	{
		private readonly Container _core;
		private readonly ISerializer _serializer;

		public ContractJsonTests(StoryHubServer server)
		{
			_core = AppCore.Create();
			_serializer = _core.Resolve<ISerializer>();
		}

		/// <summary>
		/// Flattens one feed item to comparable values; joining the tags keeps a null tag list
		/// (null) apart from an empty one ("").
		/// </summary>
		private static object[] Fields(FeedData f) => new object[]
		{
			f.Id, f.Type, f.CreateDate, f.IsRead, f.Data.User?.Username, f.Data.Story?.Id, f.Data.Story?.Title, f.Data.Story?.Part?.Id,
			f.Data.Story?.Tags == null ? null : string.Join(",", f.Data.Story.Tags), f.Data.Voter?.Username, f.Data.Follower?.Username, f.Data.Followed?.Username,
		};

		[Fact]
		public async Task ActivityFeed_IsWrittenBack_AndReadAgainAlike()
		{
			var feed = await _core.Resolve<IRepositoryProvider>().GetUserActivity(CancellationToken.None, "alice_writes", 50);

			var copy = _serializer.Deserialize<FeedsData>(_serializer.Serialize(feed));

			// Makes sure the feed holds both shapes, an upload with a story part and a follow with
			// no story, so the round trip covers each.
			Assert.Contains(feed.Feeds, f => f.Type == FeedDataType.Upload && f.Data.Story.Part != null);
			Assert.Contains(feed.Feeds, f => f.Type == FeedDataType.Follow && f.Data.Story == null && f.Data.Followed != null);
			Assert.All(feed.Feeds, f => Assert.NotNull(f.CreateDate));
			Assert.Equal(feed.Feeds.Select(Fields), copy.Feeds.Select(Fields));
			Assert.Equal(new object[] { feed.Total, feed.HasMore, feed.NextUrl, feed.IsError }, new object[] { copy.Total, copy.HasMore, copy.NextUrl, copy.IsError });
		}

		[Fact]
		public void MissingKeys_LeaveTheDefaults_AndUnknownTypesReadAsUnknown()
		{
			// Three items: "vote" by name, "poll", which no type matches, and "4" as a number
			// string.
			var feed = _serializer.Deserialize<FeedsData>(new MemoryStream(Encoding.UTF8.GetBytes(
				"{\"feed\":[{\"id\":\"1\",\"type\":\"vote\"},{\"type\":\"poll\",\"data\":{}},{\"type\":\"4\",\"isRead\":true}]}")));

			Assert.Equal(new[] { FeedDataType.Vote, FeedDataType.Unknown, FeedDataType.Vote }, feed.Feeds.Select(f => f.Type));
			// Missing keys keep defaults: the first item has no data key, so Data is null, while
			// the second has an empty data object, so only Story is null.
			Assert.Equal(new object[] { 0, false, null, false, null, null, null }, new object[] { feed.Total, feed.HasMore, feed.NextUrl, feed.Feeds[0].IsRead, feed.Feeds[0].Data, feed.Feeds[1].Id, feed.Feeds[1].Data.Story });
			Assert.True(feed.Feeds[2].IsRead);
		}
	}
}
