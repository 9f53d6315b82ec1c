using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Patterns.IoC;
using velneNex.Umbrella.Web.Query;
using velneNex.Umbrella.Web.Query.Cache;
using Solridex.Business.Contracts;
using Solridex.Business.Extensions;
using Solridex.Tests.Business;
using Xunit;

namespace Solridex.Tests.Framework
{
	/// <summary>
	/// The app's cached reads (QueryBuilderDataExtensions.ToCachedData) under a refresh policy:
	/// a refreshed list gives the source's answer, not the one the cache holds.
	/// </summary>
	[Collection(ServerCollection.Name)]
	public sealed class CachedDataTests : IDisposable
	{
		private readonly Container _core;
		private readonly CancellationToken _ct = CancellationToken.None;

		public CachedDataTests(StoryHubServer server)
		{
			_core = AppCore.Create();
		}

		public void Dispose()
		{
			_core.Dispose();
		}

		/// <summary>
		/// Cache-and-refresh, as a list's refresh trigger runs it: the source's new reply even
		/// though the cache answers first, and the cached reply once the source is gone.
		/// </summary>
		[Fact]
		public async Task CacheAndRefresh_GivesTheSourcesReply_ThenTheCachedOneWhenTheSourceFails()
		{
			using var source = new SlowSource();
			Func<Task<UserData>> read = () => _core.Resolve<IQueryBuilderFactory>().Get(source.Uri).ToCachedData<UserData>(_ct);
			await read();
			await Cached(read, "reply 1");

			UserData refreshed, offline;
			using (new QueryCacheTransaction(CachePolicy.CacheAndRefresh))
			{
				refreshed = await read();
				await Cached(read, "reply 2");
				source.Dispose();
				offline = await read();
			}

			Assert.Equal("reply 2", refreshed.Username);
			Assert.Equal("reply 2", offline.Username);
		}

		/// <summary>
		/// Waits until the query cache holds <paramref name="username"/>: a reply is written to the
		/// cache in the background, after it is handed on.
		/// </summary>
		private static async Task Cached(Func<Task<UserData>> read, string username)
		{
			for (var i = 0; i < 200; i++)
			{
				using (new QueryCacheTransaction(CachePolicy.CacheOnly))
				{
					if ((await read())?.Username == username)
					{
						return;
					}
				}

				await Task.Delay(20);
			}

			Assert.Fail("The cache never held " + username);
		}

		/// <summary>
		/// A source on a local port that answers its N-th request with the user "reply N", a little
		/// later than the cache can; disposed, it refuses connections.
		/// </summary>
		private sealed class SlowSource : IDisposable
		{
			private readonly HttpListener _listener = new HttpListener();
			private int _calls;

			public SlowSource()
			{
				var port = FreePort();
				Uri = new Uri("http://127.0.0.1:" + port + "/users/" + Guid.NewGuid().ToString("N"));
				_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
				_listener.Start();
				_ = Serve();
			}

			public Uri Uri { get; }

			private async Task Serve()
			{
				while (_listener.IsListening)
				{
					var context = await _listener.GetContextAsync();
					var body = Encoding.UTF8.GetBytes("{\"username\":\"reply " + Interlocked.Increment(ref _calls) + "\"}");
					await Task.Delay(300);
					context.Response.ContentType = "application/json";
					await context.Response.OutputStream.WriteAsync(body);
					context.Response.Close();
				}
			}

			private static int FreePort()
			{
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				var port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
				return port;
			}

			public void Dispose()
			{
				_listener.Close();
			}
		}
	}
}
