using System;
using System.Globalization;
using System.IO;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Patterns.Serialization;
using velneNex.Umbrella.Services.Diagnostics;
using velneNex.Umbrella.Web.Query;
using velneNex.Umbrella.Web.Query.Cache;
using Solridex.Business.Contracts;

namespace Solridex.Business.Extensions
{
	/// <summary>
	/// Runs a request built by RepositoryProviderExtensions and decodes its reply into a
	/// contract. A reply that reports an error (<see cref="ResponseBase.IsError"/>), including the
	/// JSON body of a failed HTTP status, is raised as a <see cref="SolridexClientException{T}"/>
	/// carrying that reply; other failures (no network, a body that is not JSON) pass unchanged.
	/// </summary>
	public static class QueryBuilderDataExtensions
	{
		/// <summary>
		/// How long a reply read with ToCachedData is answered from the query cache.
		/// </summary>
		private static readonly TimeSpan CacheTimeToLive = TimeSpan.FromMinutes(5);

		/// <summary>
		/// The headers every call of the app sends: the client and its version, and the
		/// language of the device.
		/// </summary>
		public static IQueryBuilder DefaultHeaders(this IQueryBuilder builder)
		{
			var version = typeof(QueryBuilderDataExtensions).GetTypeInfo().Assembly.GetName().Version;
			return builder
				.Header("User-Agent", "Solridex/{0} (Windows Phone 8.1)".InvariantCultureFormat(version))
				.Header("Accept-Language", CultureInfo.CurrentUICulture.Name.HasValue() ? CultureInfo.CurrentUICulture.Name : "en-US");
		}

		/// <summary>
		/// Sends the request, bypassing the query cache, and decodes the reply.
		/// </summary>
		public static async Task<T> ToData<T>(this IQueryBuilder builder, CancellationToken ct)
			where T : ResponseBase
		{
			var query = builder.ToQuery();
			try
			{
				var data = await query
					.Deserialize<T>()
					.FirstOrDefaultAsync()
					.ToTask(ct);
				return EnsureSuccess(data);
			}
			catch (WebExceptionWithResponse ex)
			{
				throw ToClientException<T>(query, ex);
			}
		}

		/// <summary>
		/// Like <see cref="ToData{T}"/>, but through the query cache, under the policy of the
		/// current cache transaction or else the framework's default policy (entries stay fresh for
		/// the server's max-age or Expires, else for CacheTimeToLive). Identical requests in
		/// flight at the same time share one call. The cache entry is kept per
		/// <paramref name="languageId"/>, for replies that depend on the user's language. Under
		/// cache-and-refresh the source wins: its reply is returned (and cached), and the cached
		/// reply answers only when the source gives none.
		/// </summary>
		public static async Task<T> ToCachedData<T>(this IQueryBuilder builder, CancellationToken ct, string languageId = null)
			where T : ResponseBase
		{
			var policy = QueryCacheTransaction.Current?.Policy ?? CachePolicy.Inherit;
			if ((policy == CachePolicy.Inherit ? QueryCacheExtensions.DefaultCachePolicy : policy) == CachePolicy.CacheAndRefresh)
			{
				// The query cache answers cache-and-refresh with the cached reply when it has one and
				// only stores the fresh one, so the source is read here, and the cache after it fails.
				try
				{
					using (new QueryCacheTransaction(CachePolicy.NoCache))
					{
						return await builder.ToCachedData<T>(ct, languageId);
					}
				}
				catch (Exception e) when (!(e is SolridexClientException))
				{
					using (new QueryCacheTransaction(CachePolicy.CacheOnly))
					{
						var cached = await builder.ToCachedData<T>(ct, languageId);
						if (cached != null)
						{
							return cached;
						}
					}

					throw;
				}
			}

			var query = builder.ToQuery();
			var cachedQuery = new QueryCache(query, CacheTimeToLive, QueryCacheExtensions.DefaultCachePolicy);
			if (languageId.HasValue())
			{
				cachedQuery.AddCustomKeySelector((q, key) => "{0}{1}cache_language={2}".InvariantCultureFormat(key, key.Contains("?") ? "&" : "?", Uri.EscapeDataString(languageId)));
			}

			var coordinator = builder.ServiceLocator.GetInstance<IQueryCoordinator>();
			try
			{
				var data = await coordinator
					.Observe(cachedQuery, () => cachedQuery.Deserialize<T>())
					.FirstOrDefaultAsync()
					.ToTask(ct);
				return EnsureSuccess(data);
			}
			catch (WebExceptionWithResponse ex)
			{
				throw ToClientException<T>(query, ex);
			}
		}

		/// <summary>
		/// Sends the request and returns the items of a reply that is a bare JSON array.
		/// </summary>
		public static async Task<TData[]> ToDataArray<TResponse, TData>(this IQueryBuilder builder, CancellationToken ct)
			where TResponse : ArrayResponseData<TData>
		{
			var response = await builder.ToData<TResponse>(ct);
			return response?.Items;
		}

		/// <summary>
		/// Like <see cref="ToDataArray{TResponse, TData}"/>, through the query cache (see
		/// <see cref="ToCachedData{T}"/>).
		/// </summary>
		public static async Task<TData[]> ToCachedDataArray<TResponse, TData>(this IQueryBuilder builder, CancellationToken ct, string languageId = null)
			where TResponse : ArrayResponseData<TData>
		{
			var response = await builder.ToCachedData<TResponse>(ct, languageId);
			return response?.Items;
		}

		/// <summary>
		/// Returns the reply, or throws it as a SolridexClientException when it reports an error.
		/// A missing reply (an empty body) is returned as null.
		/// </summary>
		private static T EnsureSuccess<T>(T response)
			where T : ResponseBase
		{
			if (response != null && response.IsError)
			{
				throw new SolridexClientException<T>(response);
			}

			return response;
		}

		/// <summary>
		/// A failed HTTP status whose body reads as a JSON reply becomes a SolridexClientException
		/// carrying that reply (the status already says it failed, so the reply counts as an error
		/// even without error keys); otherwise the original exception is kept.
		/// </summary>
		private static Exception ToClientException<T>(IQuery query, WebExceptionWithResponse exception)
			where T : ResponseBase
		{
			var payload = exception.ResponsePayload;
			var trimmed = (payload ?? string.Empty).TrimStart();
			if (!trimmed.StartsWith("{", StringComparison.Ordinal) && !trimmed.StartsWith("[", StringComparison.Ordinal))
			{
				return exception;
			}

			try
			{
				var serializer = query.ServiceLocator.GetInstance<ISerializer>();
				using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(payload)))
				{
					var response = serializer.Deserialize<T>(stream);
					if (response != null)
					{
						return new SolridexClientException<T>(response);
					}
				}
			}
			catch (Exception)
			{
				// A body that does not read as the expected reply leaves the HTTP failure as is.
			}

			return exception;
		}
	}
}
