/*
 * Each test builds a request to the shared story server, runs it through one of the two HTTP
 * stacks chosen by Run, and awaits the first reply the query yields. Text accepts only an OK reply
 * and reads its stream to the end. The failure tests expect a WebExceptionWithResponse carrying
 * the status and body instead. The constructor sets up the app's schedulers before any query runs.
 */
using System;
using System.IO;
using System.Net;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading.Tasks;
using velneNex.Umbrella.Patterns.IoC;
using velneNex.Umbrella.Services.Diagnostics;
using velneNex.Umbrella.Web.Query;
using Xunit;

namespace Solridex.Tests.Framework
{
	/// <summary>
	/// Sending a built query to the story server: both HTTP stacks of the query layer (010) read
	/// the reply, and a failed status becomes a <see cref="WebExceptionWithResponse"/>.
	/// </summary>
	[Collection(ServerCollection.Name)]
	public class QueryExecutionTests
	{
		private readonly IQueryBuilderFactory _factory = new QueryBuilderFactory(new Container(), TaskPoolScheduler.Default);
		private readonly StoryHubServer _server;

		public QueryExecutionTests(StoryHubServer server)
		{
			_server = server;
			AppStart.Schedulers();
		}

		private IQueryBuilder Get(string path) => _factory.Get(new Uri(_server.BaseUri + "/")).AppendPath(path);

		/// <summary>
		/// When newStack is true, the builder is wrapped in QueryExecutionNewStack; when false,
		/// ToQuery is called with no client handler factory. Each theory runs once for each value.
		/// </summary>
		private static IQuery Run(IQueryBuilder builder, bool newStack) =>
			newStack ? new QueryExecutionNewStack(builder) : builder.ToQuery(clientHandlerFactory: null);

		private static async Task<string> Text(IQuery query)
		{
			var response = await query.FirstAsync();
			Assert.Equal(HttpStatusCode.OK, response.StatusCode);
			return new StreamReader(response.Stream).ReadToEnd();
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public async Task Get_SendsParametersAndReturnsTheBody(bool newStack)
		{
			var query = Run(Get("api/v3/users/validate").Param("username", "new_reader"), newStack);

			Assert.Equal("{\"fields\":[\"username\"]}", await Text(query));
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public async Task FailedStatus_BecomesWebExceptionWithResponse(bool newStack)
		{
			var query = Run(Get("no/such/endpoint"), newStack);

			// ThrowsAsync accepts only this exact exception type, not a subclass or a wrapping
			// exception.
			var error = await Assert.ThrowsAsync<WebExceptionWithResponse>(async () => await query.FirstAsync());
			Assert.Equal(HttpStatusCode.NotFound, error.StatusCode);
			Assert.Contains("InvalidApiEndpoint", error.ResponsePayload);
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public async Task Post_SendsTheRequestStreamWithItsContentType(bool newStack)
		{
			var body = new MemoryStream(System.Text.Encoding.UTF8.GetBytes("{\"subject\":\"spam\"}"));
			// The position is left at the end before the builder takes the stream, so the post
			// runs with a stream that was not rewound.
			body.Position = body.Length;
			var builder = _factory.Post(new Uri(_server.BaseUri + "/v4/support/tickets"), body, "application/json");

			Assert.Equal("{\"result\":\"SUCCESS\"}", await Text(Run(builder, newStack)));
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public async Task UnsupportedMethod_Fails(bool newStack)
		{
			var builder = _factory.Get(new Uri(_server.BaseUri + "/v4/discover"));
			// Reflection sets Method to TRACE, and both stacks are expected to refuse it with
			// NotSupportedException.
			builder.GetType().GetProperty("Method").SetValue(builder, "TRACE");

			await Assert.ThrowsAsync<NotSupportedException>(async () => await Run(builder, newStack).FirstAsync());
		}

		[Fact]
		public async Task DeserializeEntityOnError_FeedsAcceptedErrorBodiesBackAsResponses()
		{
			var query = Run(Get("no/such/endpoint"), false);

			// Both queries wrap the same 404 query. This predicate accepts the 404, so its error
			// body comes back as an ordinary response. The other predicate rejects every error, so
			// the exception passes through.
			var accepted = query.DeserializeEntityOnError(e => e.StatusCode == HttpStatusCode.NotFound);
			var refused = query.DeserializeEntityOnError(e => false);

			var response = await accepted.FirstAsync();
			Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
			Assert.Contains("InvalidApiEndpoint", new StreamReader(response.Stream).ReadToEnd());
			await Assert.ThrowsAsync<WebExceptionWithResponse>(async () => await refused.FirstAsync());
		}
	}
}
