/*
 * Tests the query cache against a source that counts its calls and a cache service kept in memory.
 * Each instance gets a new container and a source address with a unique id, so cache entries don't
 * carry over between tests. Read builds a new query cache for one policy and takes its first
 * reply. It then waits until the cache service holds that text, because the cache writes in the
 * background. ReadIn wraps Read in a transaction whose policy and time to live apply instead of
 * the query's own. The last tests cover the disk cache, how cache keys are built, and how
 * identical calls that overlap share one request.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Text;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using System.Linq.Expressions;
using System.Reactive;
using CommonServiceLocator;
using velneNex.Umbrella;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Patterns.IoC;
using velneNex.Umbrella.Web.Cache;
using velneNex.Umbrella.Web.Query;
using velneNex.Umbrella.Web.Query.Cache;
using Xunit;

namespace Solridex.Tests.Framework
{
	/// <summary>
	/// The query cache (010) in front of every cached read of the app (discover, search, stories,
	/// profiles): its policies, expiry and cache keys, over a cache service kept in memory; and the
	/// disk cache under the app's cache service.
	/// </summary>
	public class QueryCacheTests
	{
		/// <summary>
		/// Each test instance has its own container, so the registered cache service starts out
		/// empty.
		/// </summary>
		private readonly Container _container = new Container();
		private readonly Source _source;

		public QueryCacheTests()
		{
			AppStart.Schedulers();
			// This is a static switch, so it stays set for any later code in the same process.
			QueryCacheExtensions.EnableEmptyObservable = true;
			_container.Register<ISchedulers>(new PoolSchedulers());
			_container.Register<ICacheService>(new MemoryCache());
			// The random id keeps this test's cache key apart from any other test's key.
			_source = new Source(_container, new Uri("http://cache.test/v4/discover?id=" + Guid.NewGuid().ToString("N")));
		}

		private async Task<string> Read(CachePolicy policy)
		{
			// A new query cache is built for each read, with an hour's expiry and the policy the
			// caller gives. FirstOrDefaultAsync gives null when nothing comes back.
			var cache = new QueryCache(_source, TimeSpan.FromHours(1), policy);
			var response = await cache.FirstOrDefaultAsync();
			var text = response == null ? null : new StreamReader(response.Stream).ReadToEnd();
			if (text != null)
			{
				// A reply that came from the cache already matches what is stored, so this wait
				// ends on its first check.
				await Stored(text);
			}

			return text;
		}

		/// <summary>
		/// Waits for the cache to hold the text: the query cache writes a reply in the background,
		/// after handing it on.
		/// </summary>
		private async Task Stored(string text)
		{
			var cacheService = _container.Resolve<ICacheService>();
			for (var i = 0; i < 200; i++)
			{
				// With no ignored parameters or key selectors, the cache key is just the source's
				// address as a string.
				var item = await cacheService.GetStream(_source.Uri.ToString()).FirstOrDefaultAsync();
				if (item != null && new StreamReader(item.Value).ReadToEnd() == text)
				{
					return;
				}

				await Task.Delay(10);
			}

			Assert.Fail("The cache never held " + text);
		}

		private async Task<string> ReadIn(CachePolicy policy, TimeSpan? timeToLive)
		{
			using (new QueryCacheTransaction(policy, timeToLive))
			{
				// The query asks for CacheOnly, but the transaction's policy and time to live are
				// used instead, as TransactionPolicy_OverridesTheQueryPolicy shows.
				return await Read(CachePolicy.CacheOnly);
			}
		}

		[Fact]
		public async Task NoCache_AlwaysAsksTheSource_AndStoresTheReply()
		{
			// Each read goes to the source, so its call count gives "reply 1" and then "reply 2".
			// The cache keeps the later reply.
			Assert.Equal("reply 1", await Read(CachePolicy.NoCache));
			Assert.Equal("reply 2", await Read(CachePolicy.NoCache));
			Assert.Equal("reply 2", await Read(CachePolicy.CacheOnly));
		}

		[Fact]
		public async Task CacheOnly_WithNothingStored_GivesNothingWithoutAskingTheSource()
		{
			Assert.Null(await Read(CachePolicy.CacheOnly));
			// A zero count shows that a miss in CacheOnly never reaches the source.
			Assert.Equal(0, _source.Calls);
		}

		[Theory]
		[InlineData(10, false)]
		[InlineData(3600000, true)]
		public async Task TransactionTimeToLive_DecidesWhetherAnEntryIsStillFresh(int milliseconds, bool fresh)
		{
			await Read(CachePolicy.NoCache);
			// The stored reply is now at least 50 ms old. It is stale under a 10 ms time to live
			// and fresh under one hour.
			await Task.Delay(50);

			Assert.Equal(fresh ? "reply 1" : null, await ReadIn(CachePolicy.CacheOnly, TimeSpan.FromMilliseconds(milliseconds)));
		}

		[Theory]
		[InlineData("max-age=0", false)]
		[InlineData("no-cache, max-age=3600", true)]
		public async Task ServerMaxAge_DecidesExpiryWhenNoTransactionDoes(string cacheControl, bool fresh)
		{
			// The Date header is set one second in the past. With max-age=0 the entry is already
			// expired; with max-age=3600 it still has about an hour left, even alongside no-cache.
			_source.Headers["Date"] = new[] { DateTimeOffset.UtcNow.AddSeconds(-1).ToString("r", CultureInfo.InvariantCulture) };
			_source.Headers["Cache-Control"] = new[] { cacheControl };
			await Read(CachePolicy.NoCache);

			Assert.Equal(fresh ? "reply 1" : null, await Read(CachePolicy.CacheOnly));
		}

		[Fact]
		public async Task CacheAndRefresh_FallsBackToTheCacheWhenTheSourceFails()
		{
			await Read(CachePolicy.NoCache);
			_source.Fail = true;

			// The source throws, so CacheAndRefresh falls back to the stored "reply 1". NoCache
			// has no fallback and passes the WebException on.
			Assert.Equal("reply 1", await Read(CachePolicy.CacheAndRefresh));
			await Assert.ThrowsAsync<WebException>(() => Read(CachePolicy.NoCache));
		}

		[Fact]
		public async Task CacheAndRefresh_WithNothingStored_PassesTheSourceErrorOn()
		{
			_source.Fail = true;

			await Assert.ThrowsAsync<WebException>(() => Read(CachePolicy.CacheAndRefresh));
		}

		[Fact]
		public async Task Discard_RemovesTheEntry()
		{
			await Read(CachePolicy.NoCache);

			// Discard gives no reply and deletes the entry, so the CacheOnly read that follows
			// finds nothing.
			Assert.Null(await Read(CachePolicy.Discard));
			Assert.Null(await Read(CachePolicy.CacheOnly));
		}

		[Fact]
		public async Task TransactionPolicy_OverridesTheQueryPolicy()
		{
			await Read(CachePolicy.NoCache);

			// The stored reply is "reply 1"; getting "reply 2" shows that the transaction's
			// NoCache went to the source again.
			Assert.Equal("reply 2", await ReadIn(CachePolicy.NoCache, null));
		}

		[Fact]
		public async Task CachedReply_KeepsStatusAndHeaders_AndTellsItsAge()
		{
			_source.Headers["X-Page"] = new[] { "2" };
			await Read(CachePolicy.NoCache);

			var cached = await new QueryCache(_source, TimeSpan.FromHours(1), CachePolicy.CacheOnly).FirstAsync();

			// The source answers with 202 Accepted, so getting that status back shows it was
			// stored, not rebuilt.
			Assert.Equal(HttpStatusCode.Accepted, cached.StatusCode);
			Assert.Equal(new[] { "2" }, cached.Headers["X-Page"]);
			Assert.InRange(DateTimeOffset.UtcNow - cached.CreationTime.Value, TimeSpan.Zero, TimeSpan.FromMinutes(1));
		}

		/// <summary>
		/// The disk cache finds an entry as soon as its write has completed: the entry's info file
		/// is written before the write completes.
		/// </summary>
		[Fact]
		public async Task DiskCache_FindsAnEntryRightAfterItsWrite()
		{
			// Each run gets its own store name, and immediate schedulers make every write and read
			// finish inline.
			var cache = new HashedIsoStoreCache(Scheduler.Immediate, Scheduler.Immediate, Scheduler.Immediate, "Cache" + Guid.NewGuid().ToString("N"), false);
			for (var i = 0; i < 20; i++)
			{
				// Twenty keys that differ only in the page number check that each new entry can be
				// found right after its own write.
				var key = _source.Uri + "&page=" + i;

				await cache.WriteStream(key, new MemoryStream(Encoding.UTF8.GetBytes("reply " + i)), TimeSpan.FromHours(1));
				var item = await cache.GetStream(key);

				Assert.NotNull(item);
				Assert.Equal("reply " + i, new StreamReader(item.Value).ReadToEnd());
			}
		}

		[Fact]
		public void CacheKey_DropsIgnoredParameters_ThenAppliesKeySelectorsInOrder()
		{
			var source = new Source(_container, new Uri("http://h/v4/home?wp_token=abc&fields=id"));
			var cache = new QueryCache(source, TimeSpan.FromMinutes(5));
			cache.AddIgnoredParameter("wp_token");
			cache.AddCustomKeySelector((q, key) => key + "&cache_language=1");
			cache.AddCustomKeySelector((q, key) => key.ToUpperInvariant());

			Assert.Equal("HTTP://H/V4/HOME?FIELDS=ID&CACHE_LANGUAGE=1", cache.Uri.OriginalString);
		}

		[Fact]
		public async Task Coordinator_SharesOneCallBetweenIdenticalQueriesInFlight()
		{
			var coordinator = (IQueryCoordinator)new QueryCoordinator(TaskPoolScheduler.Default);
			var pending = new Subject<string>();
			var subscriptions = 0;
			// Defer counts each real subscription to the hidden call. The Subject emits only when
			// the test pushes a value, so both queries are still waiting when it does.
			Func<IObservable<string>> call = () => Observable.Defer(() => { subscriptions++; return pending; });

			var first = coordinator.Observe(_source, call).FirstAsync().ToTask();
			var second = coordinator.Observe(_source, call).FirstAsync().ToTask();
			pending.OnNext("shared");

			Assert.Equal(new[] { "shared", "shared" }, await Task.WhenAll(first, second));
			// A count of one shows that the second query joined the first call instead of starting
			// its own.
			Assert.Equal(1, subscriptions);
		}

		/// <summary>
		/// A source query answering "reply N" on its N-th call (202, with the headers set), or
		/// failing as a network error does.
		/// </summary>
		private sealed class Source : IQuery
		{
			/// <summary>
			/// The ServiceLocator here is the test's container, which holds the schedulers and the
			/// memory cache.
			/// </summary>
			public Source(IServiceLocator locator, Uri uri)
			{
				ServiceLocator = locator;
				Uri = uri;
			}

			public int Calls { get; private set; }

			public bool Fail { get; set; }

			public Dictionary<string, IEnumerable<string>> Headers { get; } = new Dictionary<string, IEnumerable<string>>();

			public Uri Uri { get; }

			public IServiceLocator ServiceLocator { get; }

			/// <summary>
			/// Request headers are kept empty; the public Headers dictionary holds only the headers
			/// the source replies with.
			/// </summary>
			IEnumerable<KeyValuePair<string, string>> IQuery.Headers => new KeyValuePair<string, string>[0];

			public IDisposable Subscribe(IObserver<QueryResponse> observer)
			{
				return Observable.Defer(() =>
				{
					// The count goes up before the body is built, so the first call answers "reply
					// 1". SubscribeOn makes each reply arrive on the task pool.
					Calls++;
					return Fail
						? Observable.Throw<QueryResponse>(new WebException("no network"))
						: Observable.Return(new QueryResponse(HttpStatusCode.Accepted, new Dictionary<string, IEnumerable<string>>(Headers),
							new MemoryStream(Encoding.UTF8.GetBytes("reply " + Calls))));
				}).SubscribeOn(TaskPoolScheduler.Default).Subscribe(observer);
			}
		}

		/// <summary>
		/// The cache service's contract kept in memory: streams by key, with their creation time
		/// and metadata.
		/// </summary>
		private sealed class MemoryCache : ICacheService
		{
			/// <summary>
			/// Entries are stored as bytes, so each GetStream hands back a new stream that reads
			/// from the start.
			/// </summary>
			private readonly ConcurrentDictionary<string, CacheItem<byte[]>> _items = new ConcurrentDictionary<string, CacheItem<byte[]>>();

			public IAsyncValue<CacheItem<Stream>> GetStream(string key) =>
				Observable.Defer(() => _items.TryGetValue(key, out var item)
					? Observable.Return(new CacheItem<Stream>(key, item.CreationDate, new MemoryStream(item.Value), item.Metadata))
					: Observable.Empty<CacheItem<Stream>>()).SubscribeOn(TaskPoolScheduler.Default).AsAsyncValue();

			public IAsyncValue<Unit> AddStreamAsync(string key, Stream stream, TimeSpan timeToLive, CacheMetadata[] metadata = null)
			{
				var bytes = new MemoryStream();
				// The stream is copied before this returns, so the entry exists once the call
				// completes.
				stream.CopyTo(bytes);
				// The creation time is taken when the entry is stored. The cached reply's age in
				// CachedReply_KeepsStatusAndHeaders_AndTellsItsAge comes from this value.
				_items[key] = new CacheItem<byte[]>(key, DateTimeOffset.UtcNow, bytes.ToArray(), metadata);
				return Observable.Return(Unit.Default).AsAsyncValue();
			}

			public IAsyncValue<Unit> RemoveItemAsync(string key) =>
				Observable.Defer(() => { _items.TryRemove(key, out _); return Observable.Return(Unit.Default); }).AsAsyncValue();

			/// <summary>
			/// The remaining members throw NotSupportedException, so any test path that reaches
			/// them fails.
			/// </summary>
			public IAsyncValue<CacheItem<TResult>> GetItem<TResult>(string key) where TResult : class => throw new NotSupportedException();

			public IAsyncValue<Unit> AddItemAsync<T>(string key, T item, TimeSpan timeToLive, CacheMetadata[] metadata = null) where T : class => throw new NotSupportedException();

			public IAsyncValue<Unit> RemoveItemsAsync(Expression<Func<CacheItem<Unit>, bool>> predicate) => throw new NotSupportedException();

			public IAsyncValue<Unit> ClearAsync() => throw new NotSupportedException();

			public IAsyncValue<Unit> Scavenge() => throw new NotSupportedException();

			public IAsyncValue<CacheItemMetadata> GetMetadata(string key) => throw new NotSupportedException();
		}

		private sealed class PoolSchedulers : ISchedulers
		{
			/// <summary>
			/// Dispatcher work runs on the task pool, like other background work.
			/// </summary>
			public IScheduler Dispatcher => TaskPoolScheduler.Default;

			public IScheduler ThreadPool => TaskPoolScheduler.Default;

			public IScheduler NewThread => NewThreadScheduler.Default;

			public IScheduler CurrentThread => Scheduler.CurrentThread;

			public IScheduler Immediate => Scheduler.Immediate;

			public IDisposableScheduler CreateEventLoop(Action<Exception> onUnhandledException = null, string name = null) => throw new NotSupportedException();
		}
	}
}
