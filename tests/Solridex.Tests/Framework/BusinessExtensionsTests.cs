/*
 * Builds the app's serializer through Support.Module in a fresh container for each test, parses
 * JSON replies into contract types with it, and checks the Business.Extensions helpers on the
 * results. The cases cover error message and code precedence, which codes count as sign-in errors,
 * when a message is shown to the client, copying a story with a new reading position, and
 * following paged replies. Inline JSON rows and a local Page type stand in for server replies.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ApplicationFramework.Serialization;
using velneNex.Umbrella.Patterns.IoC;
using velneNex.Umbrella.Patterns.Serialization;
using Solridex.Business.Contracts;
using Solridex.Business.Extensions;
using Xunit;

namespace Solridex.Tests.Framework
{
	/// <summary>
	/// The app's Business.Extensions helpers that every job's error handling, paging and reading
	/// position rest on, over replies read by the app's serializer.
	/// </summary>
	public class BusinessExtensionsTests
	{
		private readonly ISerializer _serializer;

		public BusinessExtensionsTests()
		{
			// The named "JsonSerializer" is registered before InitializeCore because the unnamed
			// ISerializer resolved below is expected to wrap it.
			var container = new Container();
			container.Register<ISerializer>("JsonSerializer", c => new JSonSerializer());
			Solridex.Support.Module.InitializeCore(container);
			_serializer = container.Resolve<ISerializer>();
		}

		private T Parse<T>(string json) => _serializer.Deserialize<T>(new MemoryStream(Encoding.UTF8.GetBytes(json)));

		/// <summary>
		/// Traced: a top-level message beats error.message; error.message is used only when there
		/// is no top-level message; with neither, the result is null.
		/// </summary>
		[Theory]
		[InlineData("{\"message\":\"Top\",\"error\":{\"message\":\"Nested\"}}", "Top")]
		[InlineData("{\"error\":{\"message\":\"Nested\"}}", "Nested")]
		[InlineData("{}", null)]
		public void GetErrorMessage_PrefersTheTopLevelMessage(string json, string expected)
		{
			Assert.Equal(expected, Parse<UserData>(json).GetErrorMessage());
		}

		/// <summary>
		/// Traced: GetErrorCode takes error.error_code (1) over code (2) over the top-level
		/// error_code (3), and ignores error.code. GetCode takes the top-level code (2) and falls
		/// back to error.code (4).
		/// </summary>
		[Theory]
		[InlineData("{\"error_code\":3,\"code\":2,\"error\":{\"error_code\":1}}", 1, 2)]
		[InlineData("{\"error_code\":3,\"code\":2}", 2, 2)]
		[InlineData("{\"error_code\":3,\"error\":{\"code\":4}}", 3, 4)]
		public void GetErrorCode_AndGetCode_ReadTheirOwnPrecedence(string json, int errorCode, int code)
		{
			var response = Parse<UserData>(json);

			Assert.Equal(errorCode, response.GetErrorCode());
			Assert.Equal(code, response.GetCode());
		}

		/// <summary>
		/// Only 1018 and 1014 count as sign-in errors among these rows.
		/// </summary>
		[Theory]
		[InlineData(1018, true)]
		[InlineData(1014, true)]
		[InlineData(1020, false)]
		public void IsAuthenticationError_OnlyForSignInCodes(int code, bool expected)
		{
			Assert.Equal(expected, Parse<UserData>("{\"error_code\":" + code + "}").IsAuthenticationError());
		}

		/// <summary>
		/// Traced: code 1020 with a message passes. Code 1006 fails even though it has a message,
		/// and 1020 without a message fails too.
		/// </summary>
		[Theory]
		[InlineData("{\"message\":\"Story not found.\",\"error_code\":1020}", true)]
		[InlineData("{\"message\":\"Missing parameter: id\",\"error_code\":1006}", false)]
		[InlineData("{\"error_code\":1020}", false)]
		public void HasValidClientErrorMessage_LeavesOutGenericCodesAndBlankMessages(string json, bool expected)
		{
			Assert.Equal(expected, Parse<UserData>(json).HasValidClientErrorMessage());
		}

		[Fact]
		public void WithReadingPosition_KeepsEveryOtherField()
		{
			// Every field is set, and the story already has a reading position, so the copy must
			// replace that position while keeping everything else.
			var story = Parse<StoryData>("{\"id\":\"101\",\"title\":\"T\",\"caption\":\"C\",\"length\":571,\"createDate\":\"2026-05-01T10:00:00Z\","
				+ "\"modifyDate\":\"2026-05-02T10:00:00Z\",\"voteCount\":3,\"readCount\":245,\"commentCount\":7,\"user\":{\"username\":\"alice\"},"
				+ "\"description\":\"D\",\"cover\":\"c\",\"coverUrl\":\"cu\",\"completed\":true,\"categories\":[3],\"tags\":[\"a\"],\"rating\":2,"
				+ "\"mature\":true,\"copyright\":1,\"url\":\"u\",\"firstPartId\":1001,\"numParts\":2,\"parts\":[{\"id\":1001}],\"deleted\":false,"
				+ "\"readingPosition\":{\"partId\":1001,\"position\":0.1}}");
			var position = Parse<ReadingPositionData>("{\"partId\":1002,\"position\":0.5}");

			var moved = story.WithReadingPosition(position);

			// Same means the given position object is taken as is, not rebuilt.
			Assert.Same(position, moved.ReadingPosition);
			Assert.Equal(
				new object[] { story.Id, story.Title, story.Caption, story.Length, story.CreateDate, story.ModifyDate, story.VoteCount, story.ReadCount,
					story.CommentCount, story.User, story.Description, story.Cover, story.CoverUrl, story.IsCompleted, story.Categories, story.Tags,
					story.Rating, story.IsMature, story.Copyright, story.Url, story.FirstPartId, story.NumParts, story.Parts },
				new object[] { moved.Id, moved.Title, moved.Caption, moved.Length, moved.CreateDate, moved.ModifyDate, moved.VoteCount, moved.ReadCount,
					moved.CommentCount, moved.User, moved.Description, moved.Cover, moved.CoverUrl, moved.IsCompleted, moved.Categories, moved.Tags,
					moved.Rating, moved.IsMature, moved.Copyright, moved.Url, moved.FirstPartId, moved.NumParts, moved.Parts });
		}

		/// <summary>
		/// The fetcher turns "pN" into a page pointing at "pN+1", but the page fetched from "p3"
		/// has a blank next URL, which ends the walk. With stopAfter 0 the predicate always allows,
		/// so p2 and p3 are fetched and 3 pages result. With stopAfter 2 the predicate is
		/// fetched.Count &lt; 1, so only p2 is fetched and 2 pages result. The first page is always
		/// returned as given.
		/// </summary>
		[Theory]
		[InlineData(0, 3)]
		[InlineData(2, 2)]
		public async Task GetAllPages_FollowsNextUrlsWhileThePredicatesAllow(int stopAfter, int pages)
		{
			var fetched = new List<string>();
			var first = new Page("p2");

			var all = await first.GetAllPages(CancellationToken.None, async (ct, url) =>
			{
				fetched.Add(url);
				return new Page(url == "p3" ? " " : "p" + (int.Parse(url.Substring(1)) + 1));
			}, p => stopAfter == 0 || fetched.Count < stopAfter - 1);

			Assert.Equal(pages, all.Length);
			Assert.Same(first, all[0]);
			Assert.Equal(new[] { "p2", "p3" }.Take(pages - 1), fetched);
		}

		/// <summary>
		/// The smallest IPagedResponse, carrying only the next URL that GetAllPages follows.
		/// </summary>
		private sealed class Page : IPagedResponse
		{
			public Page(string nextUrl)
			{
				NextUrl = nextUrl;
			}

			public string NextUrl { get; }
		}
	}
}
