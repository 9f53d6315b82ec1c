/*
 * Checks how query builders from one shared factory turn chained calls into a URI, headers and a
 * body. Each test starts from Get, Post or PostMultipart, adds paths, parameters, headers or
 * parts, then checks Uri, HttpHeaders, ExpectContinue or Method, or reads the body back through
 * GetRequestStream. By default, query parameters are expected sorted ordinally and
 * percent-escaped. Payload parameters are expected form encoded in key order, or written as
 * multipart fields after the file parts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Concurrency;
using System.Text;
using velneNex.Umbrella.Patterns.IoC;
using velneNex.Umbrella.Web.Query;
using Xunit;

namespace Solridex.Tests.Framework
{
	/// <summary>
	/// How the web query layer (010) turns a repository call into a URL, headers and a body.
	/// </summary>
	public class QueryBuilderTests
	{
		/// <summary>
		/// Static, so every test shares one factory. It is built over a fresh IoC container and
		/// Rx's immediate scheduler.
		/// </summary>
		private static readonly IQueryBuilderFactory Factory = new QueryBuilderFactory(new Container(), Scheduler.Immediate);

		private static IQueryBuilder Get(string baseUri) => Factory.Get(new Uri(baseUri));

		/// <summary>
		/// Reads the whole request body as UTF-8 text. Disposing the StreamReader also disposes the
		/// request stream.
		/// </summary>
		private static string Body(IQueryBuilder builder)
		{
			using (var reader = new StreamReader(builder.GetRequestStream(), Encoding.UTF8))
			{
				return reader.ReadToEnd();
			}
		}

		[Fact]
		public void Uri_JoinsPathsAndSortsParametersOrdinally()
		{
			// Ordinal sorting puts "Limit" first, because uppercase 'L' comes before every
			// lowercase letter. The comma in "id,title" is escaped to %2C.
			var builder = Get("http://h/").AppendPath("api/v3/").AppendPath("stories")
				.Param("offset", "20").Param("fields", "id,title").Param("Limit", "5");

			Assert.Equal("http://h/api/v3/stories?Limit=5&fields=id%2Ctitle&offset=20", builder.Uri.AbsoluteUri);
		}

		[Theory]
		[InlineData("a b&c=d", "a%20b%26c%3Dd")]
		[InlineData("héllo/?", "h%C3%A9llo%2F%3F")]
		public void Uri_EscapesParameterValues(string value, string expected)
		{
			// A space becomes %20 rather than "+". The é is escaped as its two UTF-8 bytes, C3 A9.
			Assert.EndsWith("?q=" + expected, Get("http://h/search").Param("q", value).Uri.AbsoluteUri);
		}

		[Fact]
		public void Uri_UsesTheGivenEncoderAndComparer()
		{
			// The custom encoder only turns spaces into "+". The comparer reverses ordinal order,
			// so b comes before a. OriginalString is checked so the "+" is seen exactly as
			// written.
			var builder = QueryBuilderExtensions.UrlEncoder(Get("http://h/x").Param("b", "1 2").Param("a", "3"), s => s.Replace(" ", "+"))
				.ParameterComparer(Comparer<string>.Create((x, y) => string.CompareOrdinal(y, x)));

			Assert.Equal("http://h/x?b=1+2&a=3", builder.Uri.OriginalString);
		}

		[Fact]
		public void Param_WithFalseCondition_IsLeftOut()
		{
			// A false condition leaves the parameter out even though its value is null. An empty
			// value is kept as "role=".
			var builder = Get("http://h/x").Param("fields", null, () => false).Param("role", "");

			Assert.Equal("http://h/x?role=", builder.Uri.OriginalString);
		}

		[Fact]
		public void AppendPath_AfterAQueryInTheBaseUri_Throws()
		{
			// The base URI already carries a query, so appending a path is refused.
			Assert.Throws<NotSupportedException>(() => Get("http://h/next?page=2").AppendPath("more"));
		}

		[Fact]
		public void Header_SameNameAndValueTwice_Throws_OtherValueIsAdded()
		{
			// Two values under the same header name are both kept, in the order they were added.
			var builder = Get("http://h/").Header("Accept", "a").Header("Accept", "b");

			Assert.Equal(new[] { "a", "b" }, builder.HttpHeaders.Select(h => h.Value));
			// Adding the same name with the same value again throws.
			Assert.Throws<InvalidOperationException>(() => builder.Header("Accept", "a"));
			// A name that is only whitespace is refused with ArgumentNullException.
			Assert.Throws<ArgumentNullException>(() => builder.Header(" ", "x"));
		}

		[Fact]
		public void PayloadParameters_AreSentFormEncodedInKeyOrder()
		{
			// The keys are written sorted, so "id" comes before "title". "A & B" becomes
			// A%20%26%20B.
			var builder = Factory.Post(new Uri("http://h/apiv2/editstory"), null, "application/x-www-form-urlencoded")
				.PayloadParam("title", "A & B").PayloadParam("id", "7");

			Assert.Equal("id=7&title=A%20%26%20B", Body(builder));
		}

		[Fact]
		public void ParamsToPayload_MovesTheUrlParametersIntoTheBody()
		{
			// After ParamsToPayload the URI has no query left, and "token" joins "name" in the
			// sorted body.
			var builder = Factory.Post(new Uri("http://h/x"), null, "application/x-www-form-urlencoded")
				.Param("token", "t").PayloadParam("name", "n").ParamsToPayload();

			Assert.Equal("http://h/x", builder.Uri.AbsoluteUri);
			Assert.Equal("name=n&token=t", Body(builder));
		}

		[Fact]
		public void PayloadParameters_WithARequestStream_Throws()
		{
			// The clash between a given stream and payload parameters only shows when the body is
			// asked for, not when PayloadParam is called.
			var builder = Factory.Post(new Uri("http://h/x"), new MemoryStream(new byte[] { 1 }), "application/json").PayloadParam("a", "b");

			Assert.Throws<InvalidOperationException>(() => builder.GetRequestStream());
		}

		[Theory]
		[InlineData(true, false)]
		[InlineData(false, true)]
		public void DisableExpectContinue_SetsTheOpposite(bool disable, bool expected)
		{
			// ExpectContinue is always the negation of the flag passed in.
			Assert.Equal(expected, Get("http://h/").DisableExpectContinue(disable).ExpectContinue);
		}

		[Fact]
		public void Multipart_WritesPartsThenFieldsBetweenBoundaries()
		{
			var builder = Factory.PostMultipart(new Uri("http://h/apiv2/updateuserprofilepic"));
			// The boundary is set by hand so that the expected body text is fixed.
			builder.ContentType = "multipart/form-data; boundary=XYZ";
			builder.AddPart("photo", new MemoryStream(Encoding.UTF8.GetBytes("IMG")), "image/jpeg", "me.jpg");
			builder.PayloadParam("id", "5");

			Assert.Equal("POST", builder.Method);
			// Each section opens with "--XYZ" plus CRLF. The file part carries a filename and a
			// Content-Type; the field carries only a name. The body closes with "--XYZ--".
			Assert.Equal(
				"--XYZ\r\nContent-Disposition: form-data; name=\"photo\"; filename=\"me.jpg\"\r\nContent-Type: image/jpeg\r\n\r\nIMG"
				+ "\r\n--XYZ\r\nContent-Disposition: form-data; name=\"id\"\r\n\r\n5"
				+ "\r\n--XYZ--\r\n",
				Body(builder));
			// A second part named "photo" is refused.
			Assert.Throws<ArgumentException>(() => builder.AddPart("photo", new MemoryStream()));
		}

		[Theory]
		[InlineData("text/plain")]
		[InlineData("multipart/form-data; boundary=")]
		public void Multipart_RefusesOtherContentTypes(string contentType)
		{
			var builder = Factory.PostMultipart(new Uri("http://h/x"));

			// The content type must be multipart with a non-empty boundary. ThrowsAny also accepts
			// subclasses of ArgumentException.
			Assert.ThrowsAny<ArgumentException>(() => builder.ContentType = contentType);
		}
	}
}
