/*
 * Round-trips JSON through the ISerializer that Support.Module registers over the framework's
 * reader and writer, with the app's contract types as targets. Parse reads a UTF-8 string, and
 * Write turns a value back into text. Successful cases check that escapes, nesting, loose number
 * and flag forms, and skipped members are read, and that written output parses back to the same
 * values. Malformed input must fail with a FormatException that gives a reason and a character
 * position.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using ApplicationFramework.Serialization;
using velneNex.Umbrella.Patterns.IoC;
using velneNex.Umbrella.Patterns.Serialization;
using Solridex.Business.Contracts;
using Xunit;

namespace Solridex.Tests.Framework
{
	/// <summary>
	/// The framework's JSON reader and writer (010 Umbrella.Web.Serialization.Json) under the app's
	/// generated contract serializers, through the ISerializer that Support.Module registers.
	/// </summary>
	public class JsonReaderWriterTests
	{
		private readonly ISerializer _serializer;

		public JsonReaderWriterTests()
		{
			var container = new Container();
			container.Register<ISerializer>("JsonSerializer", c => new JSonSerializer());
			Solridex.Support.Module.InitializeCore(container);
			_serializer = container.Resolve<ISerializer>();
		}

		private T Parse<T>(string json) => _serializer.Deserialize<T>(new MemoryStream(Encoding.UTF8.GetBytes(json)));

		private string Write<T>(T value) => new StreamReader(_serializer.Serialize(value)).ReadToEnd();

		[Fact]
		public void StringEscapes_AreDecoded_AndWrittenBackAsValidJson()
		{
			// The escapes include a surrogate pair, which must be decoded as a single character
			// U+1F600, and a control character.
			const string expected = "say \"hi\" \\ back/slash \u00e9\u20ac \U0001F600 \b\f\n\r\t \u0001 end";
			var story = Parse<StoryData>("{\"id\":\"1\",\"title\":\"say \\\"hi\\\" \\\\ back\\/slash \\u00e9\\u20AC \\ud83d\\ude00 \\b\\f\\n\\r\\t \\u0001 end\"}");

			Assert.Equal(expected, story.Title);

			var written = Write(story);
			// Control characters must be written as escapes. Newtonsoft is used as an independent
			// check that the output is valid JSON, and a leading byte-order mark must be skipped
			// on reading.
			Assert.DoesNotContain(written, c => c < ' ');
			Assert.Equal(expected, Newtonsoft.Json.Linq.JObject.Parse(written)["title"].ToString());
			Assert.Equal(expected, Parse<StoryData>(written).Title);
			Assert.Equal(expected, Parse<StoryData>("\uFEFF" + written).Title);
		}

		[Fact]
		public void NestedObjectsAndArrays_AreReadAndWrittenBack()
		{
			// Extra whitespace, including CR, LF and tab, appears between tokens, and the second
			// story's tags are one string instead of an array.
			var json = "{ \"stories\" : [ {\"id\":\"1\",\"user\":{\"username\":\"alice\",\"name\":\"A\"},\"parts\":[{\"id\":11,\"title\":\"One\"},{\"id\":12,\"title\":\"Two\"}],\"tags\":[\"a\",\"b\"]} ,"
				+ "\r\n\t{\"id\":\"2\",\"parts\":[],\"tags\":\"x y\"} ], \"total\" : 42 , \"nextUrl\":\"http://h/p?offset=2&limit=2\",\"categories\":[{\"id\":\"3\",\"name\":\"Fantasy\"}]}";

			// Every assertion runs on both the first parse and the value written out and read
			// again.
			foreach (var page in new[] { Parse<StoriesData>(json), Parse<StoriesData>(Write(Parse<StoriesData>(json))) })
			{
				Assert.Equal(new[] { "1", "2" }, page.Stories.Select(s => s.Id));
				Assert.Equal("alice", page.Stories[0].User.Username);
				Assert.Equal(new[] { 11, 12 }, page.Stories[0].Parts.Select(p => p.Id));
				Assert.Equal("Two", page.Stories[0].Parts[1].Title);
				Assert.Empty(page.Stories[1].Parts);
				// A space-separated string is split into the tag array.
				Assert.Equal(new[] { "x", "y" }, page.Stories[1].Tags);
				Assert.Equal(42, page.Total);
				Assert.Equal("http://h/p?offset=2&limit=2", page.NextUrl);
				Assert.Equal("Fantasy", page.Categories.Single().Name);
			}
		}

		[Fact]
		public void Numbers_AsStringsExponentsOrWholeDecimals_AndFlagsAsNumbers_AreAccepted()
		{
			// Traced: "571" gives 571, 1e3 gives 1000, 12.0 gives 12, 1 gives true, "false" gives
			// false, "" gives null, and -2 stays negative.
			var story = Parse<StoryData>("{\"length\": \"571\" ,\"voteCount\":1e3 ,\"readCount\":12.0\n,\"completed\":1,\"mature\":\"false\",\"firstPartId\":\"\",\"numParts\":-2}");

			Assert.Equal(new object[] { 571, 1000, 12, true, false, null, -2 },
				new object[] { story.Length, story.VoteCount, story.ReadCount, story.IsCompleted, story.IsMature, story.FirstPartId, story.NumParts });
		}

		[Fact]
		public void Skipping_UnknownMembers_HonoursBracketsAndQuotesInsideStrings()
		{
			// The skipped member "x" holds escaped quotes, brackets inside strings, nested arrays
			// and an exponent, none of which may end the skip early.
			var part = Parse<PartData>("{\"x\":{\"a\":\"]}\\\"[{\",\"b\":[[1,2],{\"c\":\"}\"}],\"d\":-1.5e2},\"y\":true,\"id\":7}");

			Assert.Equal(7, part.Id);
		}

		[Fact]
		public void Arrays_OfContracts_ReadNullItemsSingleItemsAndNull()
		{
			// A null item stays null, a lone object read as an array becomes a one-element array,
			// "null" gives a null array, and "[ ]" gives an empty array.
			Assert.Equal(new[] { "1", null, "3" }, Parse<StoryData[]>("[{\"id\":\"1\"}, null ,{\"id\":\"3\"}]").Select(s => s?.Id));
			Assert.Equal("9", Parse<StoryData[]>("{\"id\":\"9\"}").Single().Id);
			Assert.Null(Parse<StoryData[]>("null"));
			Assert.Empty(Parse<StoryData[]>("[ ]"));

			var written = Write(new[] { Parse<StoryData>("{\"id\":\"1\"}"), null });
			// A null item is written as the null literal.
			Assert.EndsWith("},null]", written);
			Assert.Equal(new[] { "1", null }, Parse<StoryData[]>(written).Select(s => s?.Id));
		}

		/// <summary>
		/// Among these rows, 12.5 is refused for an Int32 even though 12.0 is accepted above, and
		/// 3000000000 exceeds the Int32 maximum of 2147483647.
		/// </summary>
		[Theory]
		[InlineData("{\"id\":\"9\" \"title\":\"x\"}", "',' or '}' was expected after \"id\"")]
		[InlineData("{\"id\":\"9\",", "Unexpected end of JSON input")]
		[InlineData("{\"title\":\"open", "Unexpected end of JSON input")]
		[InlineData("{\"title\":\"\\q\"}", "Invalid escape '\\q'")]
		[InlineData("{\"title\":\"\\u12G4\"}", "Invalid \\u escape")]
		[InlineData("{id:\"9\"}", "A property name was expected in StoryData, found 'i'")]
		[InlineData("{\"id\" \"9\"}", "':' was expected after \"id\"")]
		[InlineData("[1]", "A JSON object was expected for StoryData, found '['")]
		[InlineData("{\"completed\":nul}", "Invalid literal, 'null' was expected")]
		[InlineData("{\"completed\":null}", "A boolean was expected, not null")]
		[InlineData("{\"length\":\"12x\"}", "'12x' is not a valid Int32")]
		[InlineData("{\"length\":3000000000}", "'3000000000' does not fit in a Int32")]
		[InlineData("{\"length\":12.5}", "'12.5'")]
		[InlineData("{\"length\":@}", "Unexpected character '@'")]
		public void MalformedInput_FailsWithTheReadersMessageAndPosition(string json, string message)
		{
			var error = Assert.Throws<FormatException>(() => Parse<StoryData>(json));

			Assert.Contains(message, error.Message);
			// The message must also give where reading stopped, as "(at character N)".
			Assert.Matches(@"\(at character \d+\)", error.Message);
		}
	}
}
