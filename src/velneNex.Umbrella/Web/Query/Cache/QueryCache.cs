/*
 * Wraps an IQuery so that its responses are served from and written to an ICacheService, keyed by
 * a normalized URI. Subscribe picks a CachePolicy, from the ambient QueryCacheTransaction or the
 * constructor default, and routes to one policy method. Every policy is built from two sources.
 * FetchCacheResponse reads a stored entry and checks that it is fresh. FetchOriginalResponse runs
 * the source query, and ProcessResponse buffers the body and writes it back to the cache. Ignored
 * parameters and key selectors change the cache key, so they must be registered before Uri is
 * first read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reactive;
using System.Reactive.Linq;
using CommonServiceLocator;
using velneNex.Umbrella;
using System.IO;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Web.Cache;
using velneNex.Umbrella.Threading.Launchers;

namespace velneNex.Umbrella.Web.Query.Cache
{
	public class QueryCache : ICachedQuery, IServiceLocatorProvider
	{
		/// <summary>
		/// Response header that carries the entry's creation time in round-trip ("o") format, on
		/// both cached and fresh responses.
		/// </summary>
		public const string CreationTimeStampEntry = "X-Umbrella-CreationTime";
		/// <summary>
		/// Metadata key that stores the HTTP status code with each cache entry; it is turned back
		/// into the status on read instead of being exposed as a header.
		/// </summary>
		private const string StatusCodeMetadataKey = "X-Umbrella-HttpStatusCode";

		private static readonly ILog _log = LogManager.GetLogger(typeof (QueryCache));

		private readonly CachePolicy _defaultCachePolicy;

		private Uri _uri;
		private List<string> _ignoredQueryParameters = new List<string>();
		private List<Func<IQuery, string, string>> _customKeySelectors = new List<Func<IQuery, string, string>>();
		private List<CacheMetadata> _newMetadata = new List<CacheMetadata>();

		public QueryCache(IQuery query, TimeSpan timeToLive, CachePolicy defaultCachePolicy = CachePolicy.CacheAndRefresh)
		{
			SourceQuery = query;
			DefaultTimeToLive = timeToLive;
			_defaultCachePolicy = defaultCachePolicy;

			Schedulers = ServiceLocator.GetInstance<ISchedulers>();
			CacheService = ServiceLocator.GetInstance<ICacheService>();
		}

		public TimeSpan? MaximumTimeToLive { get; set; }
		public bool EnableNoNetworkCacheFallbackForCacheThenRefresh { get; set; }

		public IQuery SourceQuery { get; private set; }

		public TimeSpan DefaultTimeToLive { get; private set; }

		public ICacheService CacheService { get; private set; }
		public CommonServiceLocator.IServiceLocator ServiceLocator => SourceQuery.ServiceLocator;

		public ISchedulers Schedulers { get; private set; }

		public void AddIgnoredParameter(string parameterName)
		{
			_ignoredQueryParameters.Add(parameterName);
		}

		public void AddCustomKeySelector(Func<IQuery, string, string> selector)
		{
			_customKeySelectors.Add(selector);
		}

		public void AddCacheMetadata(string key, string value)
		{
			_newMetadata.Add(new CacheMetadata(key, value));
		}

		public Uri Uri
		{
			get
			{
				// The key is built on the first read and kept in _uri, so parameters or selectors
				// added later are not applied.
				return Lazy.Get(ref _uri, () =>
				{
					var uri = SourceQuery.Uri.OriginalString;

					// Parameters whose unescaped names are in the ignore list are dropped, and the
					// remaining pairs are rejoined onto the part of AbsoluteUri before '?'.
					if (_ignoredQueryParameters.Any())
					{
						var queryParameters = SourceQuery.Uri.Query
							.Split(new[] {'?', '&'}, StringSplitOptions.RemoveEmptyEntries)
							.Select(p =>
							{
								var parameterParts = p.Split('=');
								return new
								{
									Param = Uri.UnescapeDataString(parameterParts[0]),
									Value = parameterParts.Length > 1
										? Uri.UnescapeDataString(p)
										: string.Empty
								};
							})
							.Where(k => !_ignoredQueryParameters.Contains(k.Param))
							.Select(k => k.Value).ToArray();

						uri = SourceQuery.Uri.AbsoluteUri.Split(new[] {'?'}).FirstOrDefault()
						      + "?" + String.Join("&", queryParameters);
					}

					// Selectors run in registration order, and each receives the key produced by
					// the previous one.
					if (_customKeySelectors.Any())
					{
						uri = _customKeySelectors.Aggregate(uri,
							(seed, selector) => selector(SourceQuery, seed));
					}

					return new Uri(uri);
				});
			}
		}

		IEnumerable<KeyValuePair<string, string>> IQuery.Headers
		{
			get { return SourceQuery.Headers; }
		}

		public IDisposable Subscribe(IObserver<QueryResponse> observer)
		{
			// A transaction's policy wins over _defaultCachePolicy, and unknown values fall back
			// to CacheAndRefresh.
			var cachePolicy = QueryCacheTransaction.Current.SelectOrDefault(a => (CachePolicy?)a.Policy) ?? _defaultCachePolicy;

			switch (cachePolicy)
			{
				case CachePolicy.Discard:
					return DiscardPolicy(observer);

				case CachePolicy.NoCache:
					return NoCachePolicy(observer);

				case CachePolicy.CacheThenRefresh:
					return CacheThenRefreshPolicy(observer);

				case CachePolicy.CacheOnly:
					return CacheOnly(observer);

				case CachePolicy.CacheAndRefresh:
				default:
					return CacheAndRefreshPolicy(observer);
			}
		}

		private IDisposable DiscardPolicy(IObserver<QueryResponse> observer)
		{
			// Removes the entry and then completes without emitting any response.
			var unit = CacheService.RemoveItemAsync(Uri.ToString());

			if (_log.IsDebugEnabled)
				unit = unit.Do(_ => _log.DebugFormat("CACHE_DISCARD: {0}", Uri)).AsAsyncValue();

			return unit
				.SelectMany(_ => AsyncValue.Empty<QueryResponse>(Schedulers.ThreadPool))
				.NormalizeCacheQueryEmptyObservable(Schedulers.ThreadPool)
				.Subscribe(observer);
		}

		private IDisposable NoCachePolicy(IObserver<QueryResponse> observer)
		{
			var response = FetchOriginalResponse(false);

			if (_log.IsDebugEnabled)
				response = response.Do(_ => _log.DebugFormat("CACHE_BYPASS: {0}", Uri));

			return response.Subscribe(observer);
		}

		private IDisposable CacheThenRefreshPolicy(IObserver<QueryResponse> observer)
		{
			// Note: we emit either cache or original response, but not both
			return FetchCacheResponse("CACHE_THEN_REFRESH").WhenEmpty(() =>
			{
				// Only when the fallback is enabled and the network is down is the TTL widened to
				// MaximumTimeToLive, or to unlimited if that is unset, so that stale entries can
				// be served.
				if (EnableNoNetworkCacheFallbackForCacheThenRefresh
				    && !Runtime.IsNetworkAvailable())
				{
					// If there is no Network, then grab any stale entry disregarding the TTL
					return FetchCacheResponse("CACHE_THEN_REFRESH:NO_NETWORK",
						MaximumTimeToLive ?? TimeSpan.MaxValue);
				}

				var originalResponse = FetchOriginalResponse(false);
				if (EnableNoNetworkCacheFallbackForCacheThenRefresh)
				{
					// A failed fetch is replaced by a stale cache read only if the network is down
					// at the moment of failure; otherwise the error is rethrown.
					originalResponse = originalResponse
						.Catch<QueryResponse, Exception>((exc) =>
						{
							if (!Runtime.IsNetworkAvailable())
							{
								return FetchCacheResponse("CACHE_THEN_REFRESH:NO_NETWORK",
									MaximumTimeToLive ?? TimeSpan.MaxValue);
							}

							throw exc;
						});
				}

				return originalResponse;
			}).Take(1).Subscribe(observer);
		}

		private IDisposable CacheOnly(IObserver<QueryResponse> observer)
		{
			return FetchCacheResponse("CACHE_ONLY")
				.NormalizeCacheQueryEmptyObservable(Schedulers.ThreadPool)
				.Subscribe(observer);
		}

		private IDisposable CacheAndRefreshPolicy(IObserver<QueryResponse> observer)
		{
			// StartWith(null) lets CombineLatest fire as soon as either side reports. Take(2)
			// keeps that null plus the first real notification, and Concat(Never) stops an early
			// completion from ending the combined stream before a decision is made.
			var cache = FetchCacheResponse("CACHE_AND_REFRESH").Materialize()
				.StartWith(async () => null, Schedulers.ThreadPool).Take(2).Concat(Observable.Never<Notification<QueryResponse>>());
			// keepRunning is true here, so disposing after a cache hit does not cancel the network
			// fetch, and the cache is still refreshed.
			var original = FetchOriginalResponse(true).Materialize()
				.StartWith(async () => null, Schedulers.ThreadPool).Take(2).Concat(Observable.Never<Notification<QueryResponse>>());

			var stream = cache.CombineLatest(original, ProcessCacheAndRefreshResponse)
				.Where(n => n != null)
				.Dematerialize()
				.Take(1);

			if (_log.IsDebugEnabled)
			{
				var gotResponse = false;
				stream = stream
					.Do(_ => gotResponse = true)
					.Finally(() =>
					{
						if (!gotResponse)
						{
							_log.DebugFormat("CACHE_AND_REFRESH_COMPLETED: {0}", Uri);
						}
					});
			}

			return stream.Subscribe(observer);
		}

		/// <summary>
		/// Rows are indexed by the cache rank and columns by the original rank (0 not yet arrived,
		/// 1 completed, 2 value, 3 error). For example, a cache value (2) with no original yet (0)
		/// emits the cache value. A null result is filtered out, which waits for the other side.
		/// </summary>
		private Notification<QueryResponse> ProcessCacheAndRefreshResponse(Notification<QueryResponse> cache,
			Notification<QueryResponse> original)
		{
			// Note that we prefer returning the error from the original response
			return new[]
			{
				new[] {null, null, original, null},
				new[] {null, cache, original, original},
				new[] {cache, cache, original, cache},
				new[] {null, cache, original, original}
			}[GetNotificationRank(cache)][GetNotificationRank(original)];
		}

		private static int GetNotificationRank<T>(Notification<T> notification)
		{
			if (notification == null)
				return 0;

			switch (notification.Kind)
			{
				case NotificationKind.OnCompleted:
					return 1;
				case NotificationKind.OnNext:
					return 2;
				case NotificationKind.OnError:
					return 3;
				default:
					return 0;
			}
		}

		/// <summary>
		/// The transaction's TTL is capped at MaximumTimeToLive. Without a transaction the TTL
		/// stays null, and the entry's HTTP headers decide freshness.
		/// </summary>
		private IObservable<QueryResponse> FetchCacheResponse(string debugText)
		{
			var ttl = QueryCacheTransaction.Current.SelectOrDefault(a => a.TimeToLive);
			if (MaximumTimeToLive != null
			    && ttl > MaximumTimeToLive)
			{
				ttl = MaximumTimeToLive;
			}

			return FetchCacheResponse(debugText, ttl);
		}

		private IObservable<QueryResponse> FetchCacheResponse(string debugText, TimeSpan? ttl)
		{
			// Captured here so the debug log reports the transaction active at call time.
			var currentTransaction = QueryCacheTransaction.Current;

			var value = CacheService.GetStream(Uri.ToString())
				.Where(item =>
				{
					var creationTime = item.CreationDate;
					// The TTL derived from the first item is written back into the captured ttl,
					// so it also drives the debug log's time-left figure.
					if (ttl == null)
					{
						var headerDate = item.Metadata.GetItemHttpDate();
						var headerMaxAge = item.Metadata.GetItemHttpMaxAge();
						var headerExpires = item.Metadata.GetItemHttpExpires();

						// If max-age and a date is SET, we use max-age for expiration
						// (see http://tools.ietf.org/html/rfc2616#section-13.2.4)
						// If date or expiration are not provided, we default to the cache
						// configuration TTL.
						if (headerDate != null && headerMaxAge != null)
						{
							// For example, Date 10:00 with max-age 60s keeps the entry fresh until
							// 10:01 by the scheduler clock.
							ttl = headerMaxAge;
							creationTime = headerDate.Value;
						}
						else if (headerDate != null && headerExpires != null)
						{
							// Fallback to the "Expires" HTTP header
							creationTime = headerDate.Value;
							// For example, Date 10:00 with Expires 10:05 gives a TTL of 5 minutes.
							ttl = headerExpires.Value.Subtract(creationTime);
						}
						else
						{
							ttl = DefaultTimeToLive;
						}
					}

					return (Schedulers.ThreadPool.Now - creationTime) < ttl;
				})
				.Select(item =>
				{
					// Entries without a stored status read as 200. An unparsable value becomes 0,
					// because TryParse sets its out value to 0 on failure.
					int statusCode = 200;
					var headers = new Dictionary<string, IEnumerable<string>>();
					item.Metadata
						.GroupBy(m => m.Key)
						.ForEach(g =>
						{
							if (g.Key.Equals(StatusCodeMetadataKey))
							{
								Int32.TryParse(g.FirstOrDefault().Value, out statusCode);
							}
							else
							{
								headers.Add(g.Key,
									g.Select(p => p.Value).ToArray());
							}
						});
					// Uses the store's CreationDate rather than the header date, so the value
					// reflects when the entry was written.
					headers.Add(CreationTimeStampEntry, new[] {item.CreationDate.ToString("o")});

					return new QueryResponse(
						(HttpStatusCode) statusCode,
						headers,
						item.Value,
						null);
				});

			if (_log.IsDebugEnabled)
			{
				var gotResponse = false;
				value = value
					.Do(q =>
						{
							var queryCreationTime = q.CreationTime;
							var timeRemaining = ttl - (Schedulers.ThreadPool.Now - queryCreationTime);
							_log.DebugFormat("{0}_HIT: {1} (TTL: {2}, in transaction: {3}, Creation: {4}, time left: {5})",
								debugText, Uri, ttl, currentTransaction != null, queryCreationTime, timeRemaining);
							gotResponse = true;
						},
						() =>
						{
							if (!gotResponse)
							{
								_log.DebugFormat("{0}_MISS: {1} (TTL: {2}, in transaction: {3})", debugText, Uri, ttl,
									currentTransaction != null);
							}
						});
			}

			return value;
		}

		/// <summary>
		/// This method will
		/// - query the original result, 
		/// - map to the given response including the cache creation headers
		/// - publish in the cache
		/// - remap a response with a cloned stream
		/// </summary>
		private IObservable<QueryResponse> FetchOriginalResponse(bool keepRunning)
		{
			return Observable.Create<QueryResponse>(observer =>
			{
				var stream = SourceQuery
					.ObserveOn(Schedulers.ThreadPool)
					.SelectMany(r => ProcessResponse(r))
					.Take(1).Subscribe(observer);
				// Returning a no-op disposable detaches the source subscription from the caller,
				// so the fetch and its cache write finish even after unsubscription.
				return keepRunning ? Actions.Null.ToDisposable() : stream;
			});
		}

		private IAsyncValue<QueryResponse> ProcessResponse(QueryResponse response)
		{
			return AsyncValue.FromAsync(async () =>
			{
				// Added metadata overwrites any response header with the same key before the
				// cached metadata is built.
				_newMetadata.ForEach(m => response.Headers[m.Key] = new[] { m.Value });
				var keys = response.Headers.Keys;
				// Each header value becomes its own metadata entry, and the status code is
				// appended as one more entry.
				var metadata = keys.SelectMany(k => response.Headers[k].Select(h => new CacheMetadata(k, h)))
					.Concat(new CacheMetadata(StatusCodeMetadataKey, ((int)response.StatusCode).ToStringInvariant()))
					.ToArray();


				// Added after the metadata snapshot, so it is not stored; cached reads rebuild it
				// from CreationDate.
				response.Headers.Add(CreationTimeStampEntry, new[] {DateTime.UtcNow.ToString("o")});
				// The whole body is buffered so that two independent read-only streams can share
				// one byte array: one for the cache write and one for the caller.
				var memBuffer = await response.Stream.ReadBytesAsync();
				var cacheStream = new MemoryStream(memBuffer, false);

				// Note, the cache is written by using a clone of the stream to make sure that we don't
				// consume the cached stream
				CacheService.AddStreamAsync(Uri.ToString(), cacheStream, TimeSpan.FromDays(7), metadata)
					.Finally(() => cacheStream.Dispose())
					.Subscribe(Actions<Unit>.Null, OnCacheAddErrors, OnCacheAdded);

				// The source response is disposed once its body is buffered, and the returned
				// response carries a fresh stream and a no-op dispose action.
				response.Dispose();
				return (new QueryResponse(response.StatusCode, response.Headers, new MemoryStream(memBuffer, false), Actions.Null));
			}, Schedulers.ThreadPool);
		}

		private void OnCacheAddErrors(Exception e)
		{
			this.Log().Error("Failed to write entry in the cache", e);
		}

		private void OnCacheAdded()
		{
			if (_log.IsDebugEnabled)
				_log.DebugFormat("CACHE_ADD: {0}", Uri);
		}
	}
}
