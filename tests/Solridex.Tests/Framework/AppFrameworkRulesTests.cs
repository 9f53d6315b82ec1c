using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reactive.Concurrency;
using System.Linq;
using System.Reactive.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ApplicationFramework.Behaviors;
using ApplicationFramework.Serialization;
using Solridex.Presentation.Entities;
using Solridex.Views.Converters;
using velneNex.Umbrella.Patterns.IoC;
using velneNex.Umbrella.Patterns.Persistence;
using velneNex.Umbrella.Services.BackgroundTransfer;
using velneNex.Umbrella.Services.Contract.BackgroundTransfer;
using velneNex.Umbrella.Web.Query;
using Windows.Storage;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Xunit;

namespace Solridex.Tests.Framework
{
	/// <summary>
	/// The query layer's HTTP stacks (010), background transfers and the app's view helpers (011): a
	/// redirected POST, a 202 reply, a PATCH with its body, an OPTIONS, a download attached again after a
	/// restart or started with nothing received yet, a selection kept by SelectionGate and a
	/// library mode not yet set.
	/// </summary>
	public sealed class AppFrameworkRulesTests : IDisposable
	{
		private readonly IQueryBuilderFactory _factory = new QueryBuilderFactory(new Container(), TaskPoolScheduler.Default);
		private readonly HttpListener _listener = new HttpListener();
		private readonly List<string> _hits = new List<string>();
		private readonly string _baseUri;

		public AppFrameworkRulesTests()
		{
			AppStart.Schedulers();
			var port = new TcpListener(IPAddress.Loopback, 0);
			port.Start();
			_baseUri = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/";
			port.Stop();
			_listener.Prefixes.Add(_baseUri);
			_listener.Start();
			Task.Run(Serve);
		}

		/// <summary>
		/// /old moves the request to /new (307), /new echoes the body, /accepted answers 202 with
		/// the location of a status page.
		/// </summary>
		private async Task Serve()
		{
			while (_listener.IsListening)
			{
				HttpListenerContext context;
				try { context = await _listener.GetContextAsync(); }
				catch (Exception) { return; }
				var path = context.Request.Url.AbsolutePath;
				lock (_hits) { _hits.Add(path); }
				var body = new StreamReader(context.Request.InputStream).ReadToEnd();
				var response = context.Response;
				response.Headers["X-Hop"] = path;
				switch (path)
				{
					case "/old":
						response.StatusCode = 307;
						response.RedirectLocation = _baseUri + "new";
						break;
					case "/accepted":
						response.StatusCode = 202;
						response.RedirectLocation = _baseUri + "status";
						break;
				}
				var bytes = Encoding.UTF8.GetBytes(path == "/accepted" ? "queued" : body);
				response.OutputStream.Write(bytes, 0, bytes.Length);
				response.Close();
			}
		}

		public void Dispose() => _listener.Close();

		/// <summary>A transfer service whose queue is kept in <paramref name="resource"/> of the local folder.</summary>
		private static IBackgroundTransferService Transfers(string resource) =>
			new BackgroundTransferService(TaskPoolScheduler.Default,
				new StorageDataPersister<TransferQueueItem[]>(new JSonSerializer(), resource, async ct => ApplicationData.Current.LocalFolder));

		private static IQuery Run(IQueryBuilder builder, bool newStack) =>
			newStack ? new QueryExecutionNewStack(builder) : builder.ToQuery(clientHandlerFactory: null);

		private IQueryBuilder PostTo(string path) =>
			_factory.Post(new Uri(_baseUri + path), new MemoryStream(Encoding.UTF8.GetBytes("{\"subject\":\"spam\"}")), "application/json");

		/// <summary>
		/// A POST moved by a 307 is sent again with its body, and the headers returned are those of
		/// the final reply (a rebuilt message must not wrap the disposed request stream, nor the
		/// headers come from the redirect reply).
		/// </summary>
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public async Task RedirectedPost_SendsTheBodyAgainAndReturnsTheFinalHeaders(bool newStack)
		{
			var response = await Run(PostTo("old"), newStack).FirstAsync();

			Assert.Equal(HttpStatusCode.OK, response.StatusCode);
			Assert.Equal("{\"subject\":\"spam\"}", new StreamReader(response.Stream).ReadToEnd());
			Assert.Equal(new[] { "/new" }, response.Headers["X-Hop"]);
		}

		/// <summary>
		/// A 202 Accepted with a Location is the answer to the POST: the POST is not sent again to
		/// the status location.
		/// </summary>
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public async Task AcceptedPost_IsNotFollowedToItsLocation(bool newStack)
		{
			var response = await Run(PostTo("accepted"), newStack).FirstAsync();

			Assert.Equal(HttpStatusCode.Accepted, response.StatusCode);
			Assert.Equal("queued", new StreamReader(response.Stream).ReadToEnd());
			Assert.Equal(new[] { "/accepted" }, _hits);
		}

		/// <summary>
		/// A query made by the factory's Patch is sent as a PATCH with its body; one made by its
		/// Options is sent too.
		/// </summary>
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public async Task PatchAndOptions_AreSent(bool newStack)
		{
			var builder = _factory.Patch(new Uri(_baseUri + "new"), new MemoryStream(Encoding.UTF8.GetBytes("{\"subject\":\"spam\"}")), "application/json");

			var response = await Run(builder, newStack).FirstAsync();

			Assert.Equal(HttpStatusCode.OK, response.StatusCode);
			Assert.Equal("{\"subject\":\"spam\"}", new StreamReader(response.Stream).ReadToEnd());

			Assert.Equal(HttpStatusCode.OK, (await Run(_factory.Options(new Uri(_baseUri + "new")), newStack).FirstAsync()).StatusCode);
		}

		/// <summary>
		/// A download the system kept running across a restart is attached again to the rebuilt
		/// queue; until it reports progress its state is not known, and it has no content yet.
		/// </summary>
		[Fact]
		public async Task ReattachedDownload_BeforeItsProgress_HasNoContent()
		{
			// Takes the download's request and never answers it.
			var server = new TcpListener(IPAddress.Loopback, 0);
			server.Start();
			try
			{
				var resource = "Transfers" + Guid.NewGuid().ToString("N");
				await Transfers(resource).Create(CancellationToken.None, b => b.SourceUri("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "/story.zip"));

				var reattached = (await Transfers(resource).GetAndObserveQueue().FirstAsync()).Single();

				Assert.Null(await reattached.GetDownloadContent(CancellationToken.None));
			}
			finally
			{
				server.Stop();
			}
		}

		/// <summary>
		/// A download whose server has answered without a length, and sent nothing yet, is still
		/// transferring, not complete.
		/// </summary>
		[Fact]
		public async Task StartedDownload_WithNothingReceived_IsNotComplete()
		{
			var server = new TcpListener(IPAddress.Loopback, 0);
			server.Start();
			try
			{
				var item = await Transfers("Transfers" + Guid.NewGuid().ToString("N")).Create(CancellationToken.None, b => b.SourceUri("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "/story.zip"));

				using (var client = await server.AcceptTcpClientAsync())
				{
					var stream = client.GetStream();
					await stream.ReadAsync(new byte[4096], 0, 4096);
					var head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nConnection: close\r\n\r\n");
					await stream.WriteAsync(head, 0, head.Length);

					var state = await item.GetAndObserveState().Where(s => s.State != TransferState.Waiting).FirstAsync().Timeout(TimeSpan.FromSeconds(10));

					Assert.Equal(TransferState.Transferring, state.State);
				}
			}
			finally
			{
				server.Stop();
			}
		}

		/// <summary>
		/// The user's first pick in a list that had no selection reaches the SelectionGate's
		/// SelectedIndex and SelectedItem (the properties a page binds to its view model).
		/// </summary>
		[Fact]
		public void SelectionGate_FirstUserSelection_ReachesTheGate()
		{
			var list = new ListView();
			var items = new[] { "Library", "Archive", "Reading lists" };
			SelectionGate.SetItemsSource(list, items);

			list.SelectedIndex = 1;

			Assert.Equal(1, SelectionGate.GetSelectedIndex(list));
			Assert.Equal("Archive", SelectionGate.GetSelectedItem(list));
		}

		/// <summary>
		/// A library mode not yet set by the view model (null) collapses the element instead of
		/// throwing.
		/// </summary>
		[Fact]
		public void LibraryModeToVisibility_NullMode_IsCollapsed()
		{
			IValueConverter converter = new LibraryModeToVisibilityConverter { VisibleLibraryMode = LibraryMode.Library };

			Assert.Equal(Visibility.Collapsed, converter.Convert(null, typeof(Visibility), null, "en-US"));
		}
	}
}
