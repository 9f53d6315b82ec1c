using System;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using velneNex.Umbrella.Web.Query.Cache;

namespace velneNex.Umbrella.Web.Query
{
	/// <summary>
	/// Settings of the query cache shared by all queries.
	/// </summary>
	public static class QueryCacheExtensions
	{
		private static CachePolicy _defaultCachePolicy = CachePolicy.CacheAndRefresh;

		/// <summary>
		/// When set, a cache read that finds nothing (cache-only, discard) completes without a
		/// value; when not set (the former behaviour), it gives one null response instead.
		/// </summary>
		public static bool EnableEmptyObservable { get; set; }

		/// <summary>
		/// The policy of a query that sets none and runs outside any cache transaction.
		/// </summary>
		public static CachePolicy DefaultCachePolicy
		{
			get { return _defaultCachePolicy; }
			set
			{
				if (value == CachePolicy.Inherit)
				{
					throw new ArgumentOutOfRangeException("value", "The default policy cannot be Inherit: there is nothing to inherit from.");
				}

				_defaultCachePolicy = value;
			}
		}

		/// <summary>
		/// Applies <see cref="EnableEmptyObservable"/> to a cache read: unless it is set, a read
		/// that completes without a response gives a null response (on
		/// <paramref name="scheduler"/>) before completing.
		/// </summary>
		public static IObservable<QueryResponse> NormalizeCacheQueryEmptyObservable(this IObservable<QueryResponse> source, IScheduler scheduler)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}

			if (EnableEmptyObservable)
			{
				return source;
			}

			return Observable.Create<QueryResponse>(observer =>
			{
				var hasValue = false;
				return source.Subscribe(
					response =>
					{
						hasValue = true;
						observer.OnNext(response);
					},
					observer.OnError,
					() =>
					{
						if (hasValue)
						{
							observer.OnCompleted();
							return;
						}

						Observable
							.Return<QueryResponse>(null, scheduler ?? Scheduler.Immediate)
							.Subscribe(observer);
					});
			});
		}
	}
}
