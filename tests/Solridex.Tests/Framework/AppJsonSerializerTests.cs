/*
 * Checks that the JSON serializer the app's support module registers reads the story server's
 * replies into the business entities, and writes back what it reads. The constructor registers a
 * named JSON serializer and then lets InitializeCore register on the same container. Fetch sends a
 * GET through the query layer to the shared test server and deserializes the reply. Parse
 * deserializes a literal string with the container's unnamed serializer, or with the one it is
 * given. The tests cover nested objects, bare arrays, error replies, unknown members, blank
 * bodies, and round trips of dates with their milliseconds, kinds and offsets.
 */
using System;
using System.IO;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Text;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using ApplicationFramework.Serialization;
using velneNex.Umbrella.Patterns.IoC;
using velneNex.Umbrella.Patterns.Serialization;
using velneNex.Umbrella.Web.Query;
using Solridex.Business.Contracts;
using Xunit;

namespace Solridex.Tests.Framework
{
	/// <summary>
	/// The app's generated JSON serializers (012 Support/Serialization) reading the story server's
	/// replies, through the serializer the program registers: Support.Module.InitializeCore on the
	/// core container, over the named "JsonSerializer" of Module.RegisterCoreServices.
	/// </summary>
	[Collection(ServerCollection.Name)]
	public class AppJsonSerializerTests
	{
		private readonly Container _container = new Container();
		private readonly StoryHubServer _server;

		public AppJsonSerializerTests(StoryHubServer server)
		{
			_server = server;
			AppStart.Schedulers();
			// Registered before InitializeCore runs, in the order the program uses, because the
			// app's serializer is laid over this named one.
			_container.Register<ISerializer>("JsonSerializer", c => new JSonSerializer());
			Solridex.Support.Module.InitializeCore(_container);
		}

		/// <summary>
		/// The path is joined to the server's base URI with a slash. FirstAsync takes the single
		/// reply, and ToTask lets the test await it.
		/// </summary>
		private Task<T> Fetch<T>(string path) =>
			((IQueryBuilderFactory)new QueryBuilderFactory(_container, TaskPoolScheduler.Default))
				.Get(new Uri(_server.BaseUri + "/" + path))
				.ToQuery(clientHandlerFactory: null)
				.Deserialize<T>()
				.FirstAsync()
				.ToTask();

		/// <summary>
		/// Deserialize reads a stream, so the literal is encoded as UTF-8 first. A null serializer
		/// falls back to the one resolved from the container.
		/// </summary>
		private T Parse<T>(string json, ISerializer serializer = null) =>
			(serializer ?? _container.Resolve<ISerializer>()).Deserialize<T>(new MemoryStream(Encoding.UTF8.GetBytes(json)));

		[Fact]
		public async Task Story_ReadsNestedUserLanguagePartsAndDates()
		{
			var story = await Fetch<StoryData>("api/v3/stories/101");

			Assert.False(story.IsError);
			Assert.Equal("101", story.Id);
			Assert.Equal("The Lantern Keeper", story.Title);
			Assert.Equal("alice_writes", story.User.Username);
			Assert.Equal("en", story.Language.Code);
			Assert.Equal(new[] { 1001, 1002 }, story.Parts.Select(p => p.Id));
			Assert.Contains("lighthouse", story.Tags);
			Assert.Equal(new DateTimeOffset(2026, 5, 1, 10, 0, 0, TimeSpan.Zero), story.CreateDate);
			Assert.Equal(1002, story.LastPublishedPart.Id);
		}

		[Fact]
		public async Task User_ReadsProfileFields()
		{
			var user = await Fetch<UserData>("api/v3/users/alice_writes");

			Assert.Equal("Alice Marlow", user.FullName);
			Assert.Equal("Bristol", user.Location);
			Assert.Equal(4, user.VotesReceived);
			Assert.False(user.IsFollowing);
		}

		[Fact]
		public async Task BareArrayReply_FillsItems()
		{
			// The reply is a bare JSON array with no wrapping object, yet it still fills Items.
			var categories = await Fetch<CategoryArrayResponseData>("api/v3/categories");

			Assert.False(categories.IsError);
			Assert.Equal("Fantasy", categories.Items.Single(c => c.Id == "3").Name);
			Assert.Equal(new[] { "searching" }, categories.Items.Single(c => c.Id == "11").Roles);
		}

		[Fact]
		public async Task ErrorReply_IsReadAsAnError()
		{
			var user = await Fetch<UserData>("api/v3/users/nobody_here");

			Assert.True(user.IsError);
			Assert.Equal(1014, user.ErrorCode);
			Assert.Equal("UserNotFound", user.ErrorType);
			Assert.Null(user.Username);
		}

		[Fact]
		public void ErrorObjectInsteadOfArray_KeepsTheErrorAndNoItems()
		{
			// An error object where an array was expected sets IsError and leaves Items null
			// instead of throwing.
			var categories = Parse<CategoryArrayResponseData>("{\"message\":\"down\",\"error_code\":1000,\"code\":1000}");

			Assert.True(categories.IsError);
			Assert.Null(categories.Items);
			Assert.Equal(1000, categories.Code);
		}

		[Theory]
		[InlineData("{\"result\":\"SUCCESS\"}", false)]
		[InlineData("{\"result\":\"failed\"}", true)]
		[InlineData("{\"error\":{\"code\":1020,\"error_code\":1020,\"message\":\"Story not found.\"}}", true)]
		public void ResultAndNestedErrorFields_DecideIsError(string json, bool isError)
		{
			// A result other than "SUCCESS" marks the reply as an error, and so does a nested
			// error object. A "SUCCESS" result alone does not.
			Assert.Equal(isError, Parse<StoryData>(json).IsError);
		}

		[Fact]
		public void UnknownMembersAndEmptyBody_AreTolerated()
		{
			var part = Parse<PartData>("{\"unknown\":{\"deep\":[1,{\"x\":null}]},\"id\":7,\"title\":\"Ch \\u00e9\\n1\"}");

			Assert.Equal(7, part.Id);
			Assert.Equal("Ch é\n1", part.Title);
			// A body of only whitespace gives null rather than an exception.
			Assert.Null(Parse<PartData>("  "));
		}

		[Fact]
		public void Serialize_WritesWhatDeserializeReads()
		{
			var serializer = _container.Resolve<ISerializer>();
			// The title holds an escaped quote and an escaped backslash, so the round trip checks
			// that Serialize escapes them again.
			var story = Parse<StoryData>("{\"id\":\"9\",\"title\":\"Quote \\\" and \\\\\",\"tags\":[\"a\",\"b\"],\"numParts\":2,\"completed\":true}");

			var copy = serializer.Deserialize<StoryData>(serializer.Serialize(story));

			Assert.Equal("Quote \" and \\", copy.Title);
			Assert.Equal(new[] { "a", "b" }, copy.Tags);
			Assert.Equal(2, copy.NumParts);
			Assert.True(copy.IsCompleted);
		}

		[Theory]
		[InlineData(DateTimeKind.Utc)]
		[InlineData(DateTimeKind.Local)]
		[InlineData(DateTimeKind.Unspecified)]
		public void NullableDate_IsReadBackWithItsMillisecondsAndKind(DateTimeKind kind)
		{
			var serializer = _container.Resolve<ISerializer>();
			var date = new DateTime(2026, 5, 1, 10, 0, 0, 123, kind);

			// The explicit DateTime? type argument sends the value through the nullable path, not
			// the plain DateTime one.
			var copy = serializer.Deserialize<DateTime?>(serializer.Serialize<DateTime?>(date));

			Assert.Equal<DateTime?>(date, copy);
			Assert.Equal(kind, copy.Value.Kind);
			// A date in plain text form with no milliseconds is read as well.
			Assert.Equal<DateTime?>(new DateTime(2026, 5, 1, 10, 0, 0), Parse<DateTime?>("\"05/01/2026 10:00:00\""));
		}

		[Fact]
		public void Dates_AreReadBackWithTheirMilliseconds()
		{
			var serializer = _container.Resolve<ISerializer>();
			var date = new DateTime(2026, 5, 1, 10, 0, 0, 123, DateTimeKind.Utc);
			var offsetDate = new DateTimeOffset(2026, 5, 1, 10, 0, 0, 123, TimeSpan.FromHours(2));

			// The plain DateTime path must also keep the 123 milliseconds and the Utc kind.
			var copy = serializer.Deserialize<DateTime>(serializer.Serialize(date));

			Assert.Equal(new object[] { date, DateTimeKind.Utc }, new object[] { copy, copy.Kind });
			Assert.Equal(offsetDate, serializer.Deserialize<DateTimeOffset>(serializer.Serialize(offsetDate)));
			Assert.Equal<DateTimeOffset?>(offsetDate, serializer.Deserialize<DateTimeOffset?>(serializer.Serialize<DateTimeOffset?>(offsetDate)));
			// The text form with an offset carries no milliseconds, so it reads as the same
			// instant less 123 ms.
			Assert.Equal<DateTimeOffset?>(offsetDate.AddMilliseconds(-123), Parse<DateTimeOffset?>("\"05/01/2026 10:00:00 +02:00\""));
		}
	}
}
