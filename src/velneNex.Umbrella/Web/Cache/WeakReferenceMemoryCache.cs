using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using velneNex.Umbrella.Collections;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Web;
using velneNex.Umbrella.Web.Query.Cache;

namespace velneNex.Umbrella.Web.Cache
{
	/// <summary>
	/// Provides a memory cache for clients via the <see cref="ICacheService"/> interface.
	/// </summary>
	/// <remarks>
	/// All access on the same value are guaranteed to provide the same instance as long as someone references this instance. This also guaranted for queries received from a query service 
	/// if this service is wrapped in a QueryCache. When used without <see cref="QueryCache{TCache,TQuery}"/> the user must inmplemenet the reference counting mechanism and re-request the item if needed.
	/// </remarks>
	public class WeakReferenceMemoryCache : ICacheService
	{
		private readonly IScheduler _readScheduler;
		private readonly IScheduler _writeScheduler;
		private readonly IScheduler _scavengingScheduler;

		/// <summary>
		/// Create a <see cref="WeakReferenceMemoryCache"/> with immediate schedulers for items access
		/// </summary>
		/// <param name="scavengingScheduler">A schduler for the scavenger</param>
		[Obsolete("Define the read and write schedulers")]
		public WeakReferenceMemoryCache(IScheduler scavengingScheduler)
			: this(Scheduler.Immediate, Scheduler.Immediate, scavengingScheduler)
		{
		}

		private readonly SynchronizedDictionary<string, WeakReference> _cache = new SynchronizedDictionary<string, WeakReference>();
		private readonly List<ReferenceHolder> _referenceHolder = new List<ReferenceHolder>();
		// Ties each holder's lifetime to its item, so the weak entry lives as long as the item is referenced.
		private readonly ConditionalWeakTable<object, List<ReferenceHolder>> _holdersByItem = new ConditionalWeakTable<object, List<ReferenceHolder>>();
		private readonly TimeSpan _timeToLive;
		private readonly System.Threading.Timer _scavengeTimer;

		/// <summary>
		/// Create a new instance of <see cref="WeakReferenceMemoryCache"/>
		/// </summary>
		/// <param name="readScheduler">The scheduler to use for reading items</param>
		/// <param name="writeScheduler">The scheduler to use for writing items</param>
		/// <param name="scavengingScheduler">The scheduler to use for scavenging</param>
		/// <param name="timeToLive">The timeToLive of the cache items - relative to <paramref name="writeScheduler"/>.Now</param>
		public WeakReferenceMemoryCache(IScheduler readScheduler, IScheduler writeScheduler, IScheduler scavengingScheduler, TimeSpan? timeToLive = null)
		{
			_readScheduler = readScheduler;
			_writeScheduler = writeScheduler;
			_scavengingScheduler = scavengingScheduler;
			_timeToLive = timeToLive ?? TimeSpan.FromSeconds(60); // scavenge around every minute
			// The timer fires first after one time-to-live and then every time-to-live, so a
			// holder can stay strongly referenced for up to about twice that span. With the
			// default of 60 seconds, an item added just after a tick is released between 120 and
			// 180 seconds later.
			_scavengeTimer = new Timer(ScavengeInternal, null, _timeToLive, _timeToLive);
		}

		/// <inheritDoc />
		public IAsyncValue<CacheItem<TResult>> GetItem<TResult>(string key) where TResult : class
		{
			return Observable.Create((IObserver<CacheItem<TResult>> observable) =>
			{
				var currentValue = _cache.GetValueOrDefault(key);
				// The weak reference points at the ReferenceHolder, not the item, so the item
				// stays readable exactly as long as its holder is reachable.
				var target = currentValue.SelectOrDefault(r => r.Target);
				if (target != null)
				{
					var holder = (ReferenceHolder)target;
					// The cast throws if the stored item is not a TResult; the key alone decides
					// which holder is returned.
					observable.OnNext(new CacheItem<TResult>(key, holder.CreationDate, (TResult)holder.Value));
				}
				else if (currentValue != null)	// The WeakReference instance still exists but the value has been collected, remove it
				{
					// Delete our own dead references
					_cache.Lock.Write(d => d.RemoveKeys(d.Where(p => !p.Value.IsAlive).Select(p => p.Key).ToList()));
				}

				// Emits at most one value and then completes, so a miss is an empty sequence
				// rather than an error.
				observable.OnCompleted(); // Complete immediately, we don't need to stay subscribed to the subject

				return Disposable.Empty;
			}).SubscribeOn(_readScheduler).AsAsyncValue();
		}

		public IAsyncValue<CacheItem<System.IO.Stream>> GetStream(string key)
		{
			throw new NotSupportedException();
		}

		public IAsyncValue<Unit> AddStreamAsync(string key, Stream stream, TimeSpan timeToLive, CacheMetadata[] metadata = null)
		{
			throw new NotSupportedException();
		}

		public IAsyncValue<Unit> AddItemAsync<T>(string key, T item, TimeSpan timeToLive, CacheMetadata[] metadata = null) where T : class
		{
			return AsyncValue.DeferredStart(() =>
			{
				// The creation date taken from the entity wins when it exists; the write
				// scheduler's clock is used only as a fallback. The holder's own timestamp always
				// comes from that clock.
				var creationDate = EntityCache<T>.GetCreationTime(item) ?? _writeScheduler.Now;
				var holder = new ReferenceHolder(_writeScheduler.Now, creationDate, item);
				var itemHolders = _holdersByItem.GetOrCreateValue(item);
				lock (itemHolders)
				{
					itemHolders.Add(holder);
				}
				
				// Replacing a key leaves the earlier holder in _referenceHolder until it expires,
				// so the old instance stays alive that long.
				_cache[key] = new WeakReference(holder);

				lock(_referenceHolder)
				{
					// Kept strongly so the item survives at least until the next scavenge, even if
					// the caller drops it at once.
					_referenceHolder.Add(holder);
				}
				
			}, _writeScheduler);
		}

		public IAsyncValue<Unit> RemoveItemAsync(string key)
		{
			// Removes only the weak entry; a holder already in _referenceHolder keeps its item
			// alive until it expires.
			return AsyncValue.DeferredStart(() => { _cache.Remove(key); }, _writeScheduler);
		}

		public IAsyncValue<Unit> ClearAsync()
		{
			return AsyncValue.DeferredStart(() => _cache.Clear(), _writeScheduler);
		}

		/// <summary>
		/// Remove all weak references but don't wait for it (non blocking).
		/// </summary>
		/// <remarks>
		/// usually this should be taken care of in the constructor but for testing purposes this could be useful.
		/// </remarks>
		public IAsyncValue<Unit> Scavenge()
		{
			return AsyncValue.DeferredStart(() => ScavengeInternal(null), _scavengingScheduler);
		}

		/// <summary>
		/// Runs on the timer thread or on the scavenging scheduler, so the list is touched only
		/// under its lock. Errors are logged, never rethrown, so a timer callback cannot crash the
		/// process.
		/// </summary>
		private void ScavengeInternal(object dummy)
		{
			try
			{
				lock (_referenceHolder)
				{
					// Dropping the holder only ends the strong reference; the weak entry in _cache
					// lives on until the object is collected and a later read removes it.
					_referenceHolder.Remove(p => p.WeakRefenceTimeStamp + _timeToLive < _scavengingScheduler.Now.UtcDateTime);
				}
			}
			catch(Exception ex)
			{
				this.Log().Error("Error Internal scavenging", ex);
			}
		}

		public IAsyncValue<Unit> RemoveItemsAsync(Expression<Func<CacheItem<Unit>, bool>> predicate)
		{
			// Ignores the predicate and only releases expired holders.
			return AsyncValue.DeferredStart(() => ScavengeInternal(null), _scavengingScheduler);
		}

		public IAsyncValue<CacheItemMetadata> GetMetadata(string key)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Holds reference to entites for a certain timespan to prevent premature disposal before the last user got notified.
		/// </summary>
		/// <remarks>
		/// Once created we dont to hold a strong reference to our cached item and we just hold a weak reference to be able to give our consumers all the concurrency support they need.
		/// If however our caller drops the reference immediately (hence the last user got notified with a null value but still uses this value) we would return a new instance instead.
		/// To prevent this we temporarily hold the instance with our ReferenceHolder and keep a strong reference for now to our item.
		/// </remarks>
		private class ReferenceHolder
		{
			public ReferenceHolder(DateTimeOffset timestamp, DateTimeOffset creationDate, object value)
			{
				WeakRefenceTimeStamp = timestamp;
				CreationDate = creationDate;
				Value = value;
			}

			public object Value
			{
				get; private set;
			}

			public DateTimeOffset WeakRefenceTimeStamp
			{
				get; private set;
			}

			public DateTimeOffset CreationDate
			{
				get; private set;
			}
		}
	}
}
