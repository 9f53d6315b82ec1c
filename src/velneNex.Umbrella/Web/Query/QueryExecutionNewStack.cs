/*
 * Runs one HTTP request described by an IQueryBuilder on the Windows.Web.Http stack and delivers
 * the outcome as an observable QueryResponse. Subscribe wraps the async delegate from
 * SubscriptionTask. That delegate calls BuildMessage to turn the builder's URI, headers, method
 * and body into a request, then sends it through a fresh filter and client. It follows redirects
 * itself when auto-redirect is off, and turns failing status codes into WebExceptionWithResponse.
 * A static count shared by all instances tracks requests in flight and is published through
 * ObserveActiveRequests, alongside named performance counters.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reactive.Concurrency;
using CommonServiceLocator;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Services.Diagnostics;
using velneNex.Umbrella.Web.Query.Cache;
using Windows.Security.Cryptography.Certificates;
using Windows.Storage.Streams;
using Windows.Web.Http;
using Windows.Web.Http.Filters;
using Windows.Web.Http.Headers;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Web.Query
{
	public class QueryExecutionNewStack : IQuery, IServiceLocatorProvider
	{
		public const string ActiveRequestsCounterName = "Http.Requests.Active";
		public const string RequestExceptionsCounterName = "Http.Requests.Exceptions";
		public const string TotalRequestsCounterName = "Http.Requests.Total";

		private static readonly ILog _log = LogManager.GetLogger(typeof(QueryExecution));
		/// <summary>
		/// Shared by every instance and changed only with Interlocked, so concurrent requests do
		/// not lose updates; each change is then pushed to _activeRequests.
		/// </summary>
		private static int _activeRequestCount = 0;
		private static ReplayOneSubject<int> _activeRequests = new ReplayOneSubject<int>(Schedulers.Default);

		private readonly IQueryBuilder _queryBuilder;
		private readonly Func<IHttpFilter> _httpFilterFactory;
		private readonly IScheduler _scheduler;

		/// <summary>
		/// Uri is copied once here, but each request reads _queryBuilder.Uri again.
		/// </summary>
		public QueryExecutionNewStack(IQueryBuilder queryBuilder, Func<IHttpFilter> httpFilterFactory = null)
		{
			_queryBuilder = queryBuilder;
			_scheduler = queryBuilder.Scheduler;
			_httpFilterFactory = httpFilterFactory;
			Uri = queryBuilder.Uri;
		}

		public static IObservable<int> ObserveActiveRequests()
		{
			return _activeRequests;
		}

		public Uri Uri { get; private set; }

		IServiceLocator IServiceLocatorProvider.ServiceLocator
		{
			get
			{
				return _queryBuilder.ServiceLocator;
			}
		}

		public IDisposable Subscribe(IObserver<QueryResponse> observer)
		{
			// Each Subscribe call gets a new delegate from SubscriptionTask, with the builder's
			// scheduler passed for both scheduler arguments.
			return AsyncValue.FromTask(SubscriptionTask(), _scheduler, _scheduler).Subscribe(observer);
		}

		public IEnumerable<KeyValuePair<string, string>> Headers
		{
			get
			{
				return _queryBuilder.HttpHeaders;
			}
		}

		private Func<CancellationToken, Task<QueryResponse>> SubscriptionTask()
		{
			return async ct =>
			{
				Performance.Increment(TotalRequestsCounterName);
				using (Performance.Count(ActiveRequestsCounterName))
				{
					// The message is built before the try block. A failure while building headers
					// or content therefore leaves the active count untouched, and the finally
					// block can rely on requestMessage being set.
					HttpRequestMessage requestMessage = await BuildMessage(ct, _queryBuilder.Uri);

					try
					{
						Interlocked.Increment(ref _activeRequestCount);
						_activeRequests.OnNext(_activeRequestCount);

						var stopWatch = Stopwatch.StartNew();

						if (_log.IsDebugEnabled)
							_log.DebugFormat("{0} {1}", requestMessage.Method, requestMessage.RequestUri);

						// The filter is disposed when the request ends. The settings below apply
						// only when the filter is an HttpBaseProtocolFilter, so a custom filter of
						// another type receives none of them.
						using (IHttpFilter httpFilter = _httpFilterFactory == null ? new HttpBaseProtocolFilter() : _httpFilterFactory())
						{
							var client = new HttpClient(httpFilter);
							HttpBaseProtocolFilter baseFilter = httpFilter as HttpBaseProtocolFilter;
							if (baseFilter != null)
							{
								if (_queryBuilder.ClientCertificate != null)
								{
									baseFilter.ClientCertificate = _queryBuilder.ClientCertificate;
									baseFilter.IgnorableServerCertificateErrors.AddRange(_queryBuilder.IgnorableServerCertificateErrors);
								}
								// Automatic redirects are allowed only for GET, and only when the
								// builder permits them. For any other method, redirects are
								// handled below by rebuilding the request with the same method and
								// body.
								baseFilter.AllowAutoRedirect = requestMessage.Method == HttpMethod.Get && _queryBuilder.AllowAutoRedirect;
								baseFilter.AutomaticDecompression = _queryBuilder.AcceptCompression;
								if (_queryBuilder.MaxConnectionsPerServer.HasValue)
								{
									baseFilter.MaxConnectionsPerServer = _queryBuilder.MaxConnectionsPerServer.Value;
								}
							}

							// ResponseContentRead makes the send complete only after the whole
							// body is buffered, and ct cancels the send.
							HttpResponseMessage responseMessage = await client.SendRequestAsync(requestMessage, HttpCompletionOption.ResponseContentRead).AsTask(ct);

							// Each header becomes a one-item sequence. The headers are captured
							// again after manual redirects, so they belong to the final response.
							var responseHeaders = responseMessage.Headers
								.ToDictionary(
								   kvp => kvp.Key,
								   kvp => new[] {kvp.Value} as IEnumerable<string>);

							if (baseFilter != null)
							{
								// A 201 Created or 202 Accepted also carries a Location header, but
								// it is the final answer, so it must not be followed.
								if (!baseFilter.AllowAutoRedirect && responseMessage.Headers.Location != null
									&& responseMessage.StatusCode != HttpStatusCode.Created && responseMessage.StatusCode != HttpStatusCode.Accepted)
								{
									// response is redirect because we disable AutoRedirect
									int maxRedirect = 3;

									// At least one follow-up goes to the latest Location. Starting
									// from 3, the counter drops to 2, then 1, then 0, so at most
									// three follow-ups are sent. The loop continues only after a
									// 301, so a 302 or 307 on a follow-up ends the loop with that
									// response.
									do
									{
										// Content is detached before the old message is disposed.
										// BuildMessage then asks the builder for its request
										// stream again, so the follow-up repeats the original
										// body.
										requestMessage.Content = null;
										requestMessage.SafeDispose();
										requestMessage = await BuildMessage(ct, responseMessage.Headers.Location);
										responseMessage = await client.SendRequestAsync(requestMessage, HttpCompletionOption.ResponseContentRead).AsTask(ct);
									}
									while (--maxRedirect > 0 && responseMessage.StatusCode == HttpStatusCode.MovedPermanently);
									responseHeaders = responseMessage.Headers
										.ToDictionary(
										   kvp => kvp.Key,
										   kvp => new[] {kvp.Value} as IEnumerable<string>);
								}
								// A non-success status throws unless auto-redirect is off and the
								// status is 301, 303 or 307. For example, a POST whose last
								// follow-up still answers 301 is returned as an ordinary response,
								// while a 302 or 404 throws.
								if (!responseMessage.IsSuccessStatusCode && AllowRedirectAndStatusCode(baseFilter, responseMessage.StatusCode))
								{
									Performance.Increment(RequestExceptionsCounterName);
									string reasonPhrase = responseMessage.ReasonPhrase;
									System.Net.HttpStatusCode responseStatusCode = (System.Net.HttpStatusCode)responseMessage.StatusCode;
									// The body is already buffered, so it is read as text and
									// carried by the exception together with the status, reason
									// phrase and final headers.
									string responseContent = await responseMessage.Content.ReadAsStringAsync();

									throw new WebExceptionWithResponse(reasonPhrase, responseStatusCode, null, responseContent,
										responseHeaders);
								}
							}

							var log = _log;
							if (log.IsDebugEnabled)
								log.DebugFormat("[{0}] {1} {2}", stopWatch.Elapsed, requestMessage.Method, requestMessage.RequestUri);

							// The buffered body is handed over as a .NET stream, and no dispose
							// action is passed to QueryResponse.
							IInputStream inputStream = await responseMessage.Content.ReadAsInputStreamAsync();
							return new QueryResponse((System.Net.HttpStatusCode)responseMessage.StatusCode, responseHeaders, inputStream.AsStreamForRead());
						}
					}
					finally
					{
						// This runs after success or any failure once the message exists, so the
						// shared count returns to its earlier level.
						Interlocked.Decrement(ref _activeRequestCount);
						_activeRequests.OnNext(_activeRequestCount);
						// The request message is disposed here only when it still carries content.
						if (requestMessage.Content != null)
						{
							requestMessage.Dispose();
						}
					}
				}
			};
		}

		/// <summary>
		/// True means a non-success status must throw. That holds always when the filter redirects
		/// automatically; otherwise it holds for every status except 307, 301 and 303, which manual
		/// redirect handling may leave as the final answer.
		/// </summary>
		private bool AllowRedirectAndStatusCode(HttpBaseProtocolFilter baseFilter, HttpStatusCode statusCode)
		{
			return baseFilter.AllowAutoRedirect ||
				(statusCode != HttpStatusCode.TemporaryRedirect && statusCode != HttpStatusCode.MovedPermanently && statusCode != HttpStatusCode.SeeOther);
		}

		/// <summary>
		/// Creates a fresh request for uri from the builder's current state. It runs for the first
		/// send and again for each manual redirect.
		/// </summary>
		private async Task<HttpRequestMessage> BuildMessage(CancellationToken ct, Uri uri)
		{
			var requestMessage = new HttpRequestMessage();

			requestMessage.RequestUri = uri;

			if (_queryBuilder.DebugMode)
			{
				QueryCacheTransaction transaction = QueryCacheTransaction.Current;
				// The current cache transaction's text, or the literal NULL when none is active,
				// goes into a custom header.
				requestMessage.Headers.TryAppendWithoutValidation("x-Umbrella-CacheTransaction", (transaction == null) ? "NULL" : transaction.ToString());
			}

			foreach (var kvp in _queryBuilder.HttpHeaders)
			{
				// Accept is split on commas and each part is parsed on its own. Parts that fail to
				// parse are dropped silently, so a value listing two media types adds at most two
				// entries.
				if (kvp.Key.Equals("Accept", StringComparison.OrdinalIgnoreCase))
				{
					var mediaTypes = kvp.Value.Split(',');
					foreach (var mediaType in mediaTypes)
					{
						HttpMediaTypeWithQualityHeaderValue medType;
						if (HttpMediaTypeWithQualityHeaderValue.TryParse(mediaType, out medType))
						{
							requestMessage.Headers.Accept.Add(medType);
						}
					}
				}
				else if (!requestMessage.Headers.TryAppendWithoutValidation(kvp.Key, kvp.Value))
				{
					// Any other header the collection rejects fails the whole build.
					throw new InvalidOperationException("Cannot add header '" + kvp.Key + "' (value='" + kvp.Value + "').");
				}
			}
			// Async header values are awaited one after another with ct, so a slow provider delays
			// the rest and cancellation stops the build.
			foreach (var kvp in _queryBuilder.AsyncHttpHeaders)
			{
				HttpRequestHeaderCollection responseHeaders = requestMessage.Headers;
				string name = kvp.Key,
				       header = await kvp.Value(ct);

				if (!responseHeaders.TryAppendWithoutValidation(name, header))
				{
					throw new InvalidOperationException("Cannot add async header '" + kvp.Key + "' (value='" + kvp.Value + "').");
				}
			}

			// ConvertMethod matches exact uppercase names, so a method such as lower-case get
			// throws NotSupportedException here.
			requestMessage.Method = ConvertMethod(_queryBuilder.Method);

			if (_queryBuilder.ExpectContinue.HasValue)
			{
				requestMessage.Headers.Expect.TryParseAdd("100-continue");
			}

			// Only these four methods carry a body, and only when the builder has a content type.
			// GET, HEAD and OPTIONS never get content.
			switch (_queryBuilder.Method)
			{
				case "PUT":
				case "POST":
				case "PATCH":
				case "DELETE":
					if (_queryBuilder.ContentType.HasValue())
					{
						Stream requestStream = _queryBuilder.GetRequestStream();
						// A missing stream still yields an empty string body, so the Content-Type
						// set below always has content to attach to.
						if (requestStream != null)
						{
							// Rewinding matters when the stream was already read, as on a manual
							// redirect. A non-seekable stream is used from its current position.
							if (requestStream.CanSeek)
								requestStream.Position = 0;

							// String content reads the whole stream into memory at build time;
							// otherwise the stream is wrapped as an input stream.
							if (_queryBuilder.PostAsHttpStringContent)
								requestMessage.Content = new HttpStringContent(requestStream.ReadToEnd());
							else
								requestMessage.Content = new HttpStreamContent(requestStream.AsInputStream());
						}
						else
							requestMessage.Content = new HttpStringContent("");

						// Parse throws on a content type it cannot read, failing the build.
						requestMessage.Content.Headers.ContentType = HttpMediaTypeHeaderValue.Parse(_queryBuilder.ContentType);
					}
					break;
			}

			return requestMessage;
		}

		/// <summary>
		/// Matching is case-sensitive. PATCH and OPTIONS are created by name, and the others come
		/// from HttpMethod's predefined values.
		/// </summary>
		private HttpMethod ConvertMethod(string method)
		{
			switch (method)
			{
				case "HEAD": return HttpMethod.Head;
				case "PUT": return HttpMethod.Put;
				case "POST": return HttpMethod.Post;
				case "PATCH": return new HttpMethod("PATCH");
				case "OPTIONS": return new HttpMethod("OPTIONS");
				case "DELETE": return HttpMethod.Delete;
				case "GET": return HttpMethod.Get;
				default:
					throw new NotSupportedException("This HTTP Method is not supported ({0})".InvariantCultureFormat(method));
			}
		}
	}
}
