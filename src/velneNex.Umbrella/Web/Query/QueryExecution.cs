/*
 * Sends an HTTP request described by an IQueryBuilder and delivers the fully buffered response as
 * one QueryResponse through an observable. Each Subscribe call hands a fresh async delegate to
 * AsyncValue.FromTask. The delegate builds the request message, creates a handler and a client,
 * sends the request, may follow redirects by hand, turns some failed statuses into
 * WebExceptionWithResponse, and copies the body into memory. A static counter and subject, shared
 * by all instances, publish how many requests are in flight, while performance counters and trace
 * events bracket each request.
 */
namespace velneNex.Umbrella.Web.Query
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Linq;
	using System.Net;
	using System.Net.Http;
	using System.Net.Http.Headers;
	using System.Reactive.Concurrency;
	using System.Reactive.Linq;
	using System.Threading;
	using System.Threading.Tasks;

	using velneNex.Umbrella.Concurrency;
	using velneNex.Umbrella.Extensions;
	using velneNex.Umbrella.Services.Diagnostics;
	using velneNex.Umbrella.Diagnostics.Eventing;
	using velneNex.Umbrella.Logging;
	using velneNex.Umbrella.Patterns;
	using velneNex.Umbrella.Observables;
	using velneNex.Umbrella.Web.Query.Cache;
	using System.IO;

	using CommonServiceLocator;

	public class QueryExecution : IQuery
	{
		private static readonly IEventProvider _trace = Tracing.Get(TraceProvider.Id);
		private static readonly ILog _log = LogManager.GetLogger(typeof (QueryExecution));
		private readonly IQueryBuilder _queryBuilder;
		private readonly Func<HttpMessageHandler> _clientHandlerFactory;
		private readonly Func<HttpClient> _clientFactory;

		/// <summary>
		/// Taken from the builder and passed to AsyncValue.FromTask as both of its scheduler
		/// arguments.
		/// </summary>
		private readonly IScheduler _scheduler;
		/// <param name="clientHandlerFactory">An optional factory for the message handler; a default HttpClientHandler is used when none is given.</param>
		public QueryExecution(IQueryBuilder queryBuilder, Func<HttpMessageHandler> clientHandlerFactory = null, Func<HttpClient> clientFactory = null)
		{
			_queryBuilder = queryBuilder;
			_scheduler = queryBuilder.Scheduler;
			_clientHandlerFactory = clientHandlerFactory;
			_clientFactory = clientFactory;

			Uri = queryBuilder.Uri;
		}
		/// <summary>
		/// Shared by every instance. It changes only through Interlocked, and each change is pushed
		/// to _activeRequests.
		/// </summary>
		private static int _activeRequestCount = 0;
		private static ReplayOneSubject<int> _activeRequests = new ReplayOneSubject<int>(Schedulers.Default);
		public static IObservable<int> ObserveActiveRequests()
		{
			return _activeRequests;
		}

		public IDisposable Subscribe(IObserver<QueryResponse> observer)
		{
			// SubscriptionTask() builds a new delegate on every call, so each subscriber is handed
			// its own request delegate.
			var observable = AsyncValue.FromTask<QueryResponse>(SubscriptionTask(), _scheduler, _scheduler);
			
			return observable.Subscribe(observer);
		}

		public IEnumerable<KeyValuePair<string, string>> Headers
		{
			get { return _queryBuilder.HttpHeaders; }
		}

		private Func<CancellationToken, Task<QueryResponse>> SubscriptionTask()
		{
			return async ct =>
			{
				Performance.Increment(TotalRequestsCounterName);
				using (Performance.Count(ActiveRequestsCounterName))
				{
					EventActivity eventActivity = null;
					if (_trace.IsEnabled)
					{
						eventActivity = _trace.WriteEventActivity(TraceProvider.QueryExecution_RequestStart, EventOpcode.Start, _queryBuilder.Method, _queryBuilder.Uri.ToString());
					}

					// The message is built before the try, so if BuildMessage throws, the
					// in-flight count is never incremented and the outer finally does not run.
					var message = await BuildMessage(ct, _queryBuilder.Uri).ConfigureAwait(continueOnCapturedContext: false);

					try
					{
						Interlocked.Increment(ref QueryExecution._activeRequestCount);
						QueryExecution._activeRequests.OnNext(QueryExecution._activeRequestCount);

						var sw = Stopwatch.StartNew();
						if (QueryExecution._log.IsDebugEnabled)
						{
							QueryExecution._log.DebugFormat("{0} {1}", message.Method, message.RequestUri);
						}

						// A factory that returns null falls back to a default HttpClientHandler,
						// the same as having no factory.
						HttpMessageHandler clientHandler = this._clientHandlerFactory?.Invoke() ?? new HttpClientHandler();
						using (clientHandler)
						{
							HttpClient client = _clientFactory?.Invoke() ?? new HttpClient(clientHandler);
							using(client)
							{
								// Redirect and decompression settings, the manual redirect loop
								// and the status check are applied only when the handler is an
								// HttpClientHandler. With any other handler type, a non-success
								// status is returned as an ordinary QueryResponse.
								var handler = clientHandler as HttpClientHandler;
								if (handler != null)
								{
									// Automatic redirects are limited to GET. For example, a POST
									// with AllowAutoRedirect set gets false here, so any redirect
									// it receives is handled by the loop below.
									handler.AllowAutoRedirect = message.Method == HttpMethod.Get &&
																_queryBuilder.AllowAutoRedirect;
									if (_queryBuilder.AcceptCompression)
									{
										handler.AutomaticDecompression = DecompressionMethods.GZip |
																		 DecompressionMethods.Deflate;
									}
								}

								client.MaxResponseContentBufferSize = int.MaxValue;
								HttpResponseMessage response = null;
								try
								{
									response = await client.SendAsync(message, ct).ConfigureAwait(continueOnCapturedContext: false);
									// A snapshot taken from the first response; it is replaced at
									// the end of the redirect loop.
									Dictionary<string, IEnumerable<string>> headers = response.Headers
										.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
									if (handler != null)
									{
										// 201 and 202 responses can carry a Location header
										// without being redirects, so they are never followed.
										if (!handler.AllowAutoRedirect && _queryBuilder.AllowAutoRedirect && response.Headers.Location != null &&
											response.StatusCode != HttpStatusCode.Created && response.StatusCode != HttpStatusCode.Accepted)
										{
											// The loop always resends at least once and continues
											// only while hops remain and the status is 301. For
											// example, with a limit of 1, one resend is made, the
											// counter drops to 0, and the loop stops whatever the
											// status.
											int numberRedirections = handler.MaxAutomaticRedirections;
											do
											{
												// Detaching the content first keeps the old
												// message's disposal from disposing the body. The
												// new message is rebuilt from the builder, so it
												// reuses the original method and body rather than
												// switching to GET.
												message.Content = null;
												message.SafeDispose();
												message = await BuildMessage(ct, response.Headers.Location).ConfigureAwait(continueOnCapturedContext: false);

												response.TryDispose();
												response = null;

												response = await client.SendAsync(message, ct).ConfigureAwait(continueOnCapturedContext: false);
											}
											while (--numberRedirections > 0 && response.StatusCode == HttpStatusCode.MovedPermanently /* HTTP 301 */);
											headers = response.Headers.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
										}

										if (!response.IsSuccessStatusCode)
										{
											// A failed status from a handler with auto-redirect
											// disabled is not thrown if it is 301, 303 or 307. For
											// example, a POST whose redirects end on a 303 is
											// returned as a response.
											if (AllowRedirectAndStatusCode(handler, response))
											{
												Performance.Increment(RequestExceptionsCounterName);

												string reason = response.ReasonPhrase;
												HttpStatusCode statusCode = response.StatusCode;
												// The error body is read as a string before the
												// response is disposed in the finally below, so the
												// exception can carry it.
												string content = await response.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false);
												throw new WebExceptionWithResponse(reason, statusCode, null, content, headers);
											}
										}
									}

									if (QueryExecution._log.IsDebugEnabled)
									{
										QueryExecution._log.DebugFormat("[{0}] {1} {2}", sw.Elapsed, message.Method,
																		message.RequestUri);
									}

									var stream = await response.Content.ReadAsStreamAsync().ConfigureAwait(continueOnCapturedContext: false);

									// The body is copied into a MemoryStream so that it stays
									// readable after the response is disposed in the finally.
									return new QueryResponse(response.StatusCode, headers, new MemoryStream(stream.ReadBytes()), null);
								}
								finally
								{
									if (_trace.IsEnabled)
									{
										// When the send fails before a response arrives, the stop
										// event carries a null status code.
										_trace.WriteEventActivity(QueryExecution.TraceProvider.QueryExecution_RequestStop, EventOpcode.Stop, eventActivity, _queryBuilder.Method, _queryBuilder.Uri.ToString(), response?.StatusCode);
									}

									response.TryDispose();
								}
							} /* using (client) */
						} /* using (ClientHandler) */
					}
					finally
					{
						// This runs even when the send throws or is cancelled, so the published
						// count goes back down.
						Interlocked.Decrement(ref QueryExecution._activeRequestCount);
						QueryExecution._activeRequests.OnNext(QueryExecution._activeRequestCount);
						if (message.Content != null)
							message.Dispose();
					}
				}
			};
		}

		private bool AllowRedirectAndStatusCode(HttpClientHandler handler, HttpResponseMessage response)
		{
			// Because && binds tighter than ||, the result is true when auto-redirect is on, or
			// otherwise when the status is none of 307, 301 or 303.
			return handler.AllowAutoRedirect || !handler.AllowAutoRedirect && response.StatusCode != HttpStatusCode.TemporaryRedirect // 307
				   && response.StatusCode != HttpStatusCode.MovedPermanently // 301
				   && response.StatusCode != HttpStatusCode.RedirectMethod; // 303
		}

		private async Task<HttpRequestMessage> BuildMessage(CancellationToken ct, Uri uri)
		{
			var message = new HttpRequestMessage();
			message.RequestUri = uri;


			//
			// Copy over headers while doing our respective "Special" cases for formatting/type...
			if (this._queryBuilder.DebugMode)
			{
				var currentCache = QueryCacheTransaction.Current;
				// When debug mode is on, this header reports the current cache transaction, or the
				// text NULL when there is none.
				message.Headers.TryAddWithoutValidation("x-Umbrella-CacheTransaction", currentCache == null ? "NULL" : currentCache.ToString());
			}

			foreach (var header in this._queryBuilder.HttpHeaders)
			{
				if (header.Key.Equals("Accept", StringComparison.OrdinalIgnoreCase))
				{
					// A combined Accept value is split on commas and each part is parsed on its
					// own. Parts that fail to parse are dropped without error.
					var values = header.Value.Split(',');
					foreach (var value in values)
					{
						MediaTypeWithQualityHeaderValue acceptHeader = null;
						if (MediaTypeWithQualityHeaderValue.TryParse(value, out acceptHeader))
							message.Headers.Accept.Add(acceptHeader);
					}
				}
				else if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value))
					throw new InvalidOperationException("Cannot add header '" + header.Key + "' (value='" + header.Value + "').");
			}

			foreach (var asyncHeaderGenerator in this._queryBuilder.AsyncHttpHeaders)
			{
				// Async headers are awaited one at a time, in the order the builder enumerates
				// them, and each receives the request's cancellation token.
				var asyncHeaderValue = await asyncHeaderGenerator.Value(ct).ConfigureAwait(continueOnCapturedContext: false);
				if (!message.Headers.TryAddWithoutValidation(asyncHeaderGenerator.Key, asyncHeaderValue))
					throw new InvalidOperationException("Cannot add async header '" + asyncHeaderGenerator.Key + "' (value='" + asyncHeaderGenerator.Value + "').");
			}


			// The method is converted after all headers are added, so an unsupported method still
			// fails the build, but only after the async header generators have run.
			message.Method = ConvertMethod(this._queryBuilder.Method);

			if (this._queryBuilder.ExpectContinue != null)
				message.Headers.ExpectContinue = this._queryBuilder.ExpectContinue.Value;


			switch (this._queryBuilder.Method)
			{
				case "PUT":
				case "POST":
				case "PATCH":
				case "DELETE":
					// A body is attached only when a content type is set. Without one, PUT, POST,
					// PATCH and DELETE are sent with no content at all.
					if (this._queryBuilder.ContentType.HasValue())
					{
						// The stream is rewound if it can seek, so a rebuilt message for a
						// redirect sends the body from its start.
						var toBeCleanedUp = this._queryBuilder.GetRequestStream();
						if (toBeCleanedUp != null)
						{
							if (toBeCleanedUp.CanSeek)
								toBeCleanedUp.Position = 0;

							message.Content = new StreamContent(toBeCleanedUp);
						}
						else
						{
							// A null request stream still gets an empty body, so the content type
							// header can be attached to it.
							message.Content = new StringContent("");
						}
						// MediaTypeHeaderValue.Parse throws if the builder's content type is not a
						// valid media type.
						message.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(this._queryBuilder.ContentType);
					}
					break;
			}

			return message;
		}

		private HttpMethod ConvertMethod(string method)
		{
			switch (method)
			{
				case "HEAD": return HttpMethod.Head;
				case "PUT": return HttpMethod.Put;
				case "POST": return HttpMethod.Post;
				case "PATCH": return HttpMethod.Patch;
				case "OPTIONS": return HttpMethod.Options;
				case "DELETE": return HttpMethod.Delete;
				case "GET": return HttpMethod.Get;
				// Only the seven methods listed are accepted, and their names must be upper-case
				// exactly.
				default: throw new NotSupportedException("This HTTP Method is not supported ({0})".InvariantCultureFormat(method));
			}

		}

		/// <summary>
		/// Provider id and event ids for the start and stop trace events written around each
		/// request.
		/// </summary>
		public static class TraceProvider
		{
            public static readonly Guid Id = Guid.Parse("{2C776625-798E-427F-8F54-D989A163F125}");

             public const int QueryExecution_RequestStart = 1;
             public const int QueryExecution_RequestStop = 2;
		}

		/// <summary>
		/// Performance counter names. Total is incremented once per request, Active is counted for
		/// the lifetime of the request, and Exceptions is incremented when a failed status is
		/// thrown.
		/// </summary>
		public const string ActiveRequestsCounterName = "Http.Requests.Active";
		public const string RequestExceptionsCounterName = "Http.Requests.Exceptions";
		public const string TotalRequestsCounterName = "Http.Requests.Total";

		/// <summary>
		/// Copied from the builder at construction. Each request is sent to the builder's current
		/// Uri, not to this value.
		/// </summary>
		public Uri Uri { get; private set; }

		IServiceLocator IServiceLocatorProvider.ServiceLocator
		{
			get { return _queryBuilder.ServiceLocator; }
		}
	}
}
