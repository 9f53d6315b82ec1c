/*
 * Shares one observable among Observe calls that name the same URI, cache policy and time to live
 * while that query is live, so the source runs once for all of them. The policy and time to live
 * come from the current QueryCacheTransaction.
 */
using System;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Collections;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;

namespace velneNex.Umbrella.Web.Query.Cache
{
	public class QueryCoordinator : IQueryCoordinator
	{
		private IScheduler _replayScheduler;

		public QueryCoordinator(IScheduler replayScheduler = null)
		{
			this._replayScheduler = replayScheduler ?? Schedulers.Default;
		}

		/// <summary>
		/// Values are stored as object because entries hold observables of different element types;
		/// Observe casts them back.
		/// </summary>
		private SynchronizedDictionary<QueryEntry, object> _liveQueries = new SynchronizedDictionary<QueryEntry, object>();

		IObservable<T> IQueryCoordinator.Observe<T>(IQuery sourceQuery, Func<IObservable<T>> source)
		{
			var transaction = QueryCacheTransaction.Current;

			var entry = new QueryEntry(sourceQuery.Uri, transaction.SelectOrDefault(t => (CachePolicy?)t.Policy), transaction.SelectOrDefault(t => t.TimeToLive));

			// Set only inside the factory, so it tells whether this call started the query or
			// joined a live one, for the log below.
			var created = false;
			var observable = _liveQueries.FindOrCreate(
				entry,
				() =>
				{
					created = true;

					// Finally removes the entry once the source terminates or its subscription is
					// disposed, so a later call starts a fresh query.
					return source()
						.Finally(() => _liveQueries.Remove(entry))
						.ReplayOneRefCount(_replayScheduler);
				}
			);

			if (this.Log().IsDebugEnabled)
			{
				if (created)
				{
					this.Log().DebugFormat("[QUERY_CREATED] {0}/{1}/{2} ({3} Pending)", sourceQuery.Uri.OriginalString, entry.CachePolicy, entry.TimeToLive, _liveQueries.Count);
				}
				else
				{
					this.Log().DebugFormat("[QUERY_COALESCED] {0}/{1}/{2} ({3} Pending)", sourceQuery.Uri.OriginalString, entry.CachePolicy, entry.TimeToLive, _liveQueries.Count);
				}
			}

			// Two callers with the same URI, policy and time to live but a different T find one
			// observable; the second one fails here.
			if (!(observable is IObservable<T>))
			{
				throw new InvalidOperationException(
					"The type of the observable for [{0}] is different from this query. (is [{1}, should be [{2}])".InvariantCultureFormat(sourceQuery.Uri, observable.GetType(), typeof(IObservable<T>))
				);
			}

			return observable as IObservable<T>;
		}

		private class QueryEntry
		{
			public QueryEntry(Uri uri, CachePolicy? cachePolicy, TimeSpan? timeToLive)
			{
				this.Uri = uri;
				this.CachePolicy = cachePolicy;
				this.TimeToLive = timeToLive;;
			}

			public Uri Uri { get; private set; }
			public CachePolicy? CachePolicy { get; private set; }
			public TimeSpan? TimeToLive { get; private set; }

			public override bool Equals(object obj)
			{
				var value = obj as QueryEntry;
				if (value != null)
				{
					return this.Uri == value.Uri
						&& this.CachePolicy == value.CachePolicy
						&& this.TimeToLive == value.TimeToLive;
				}

				return base.Equals(obj);
			}

			public override int GetHashCode()
			{
				return Uri.GetHashCode() ^ CachePolicy.SelectOrDefault(p => p.GetHashCode()) ^ TimeToLive.SelectOrDefault(p => p.GetHashCode());
			}
		}
	}
}
