/*
 * Memoizes asynchronous method calls. Create wraps a function in a ParamFunctionHolder whose
 * Executor reads the ambient QueryCacheTransaction's policy and TTL on every call, then answers
 * from the cache, calls the source, or does both. Results are stored under a key made of the
 * holder and its parameters. The map holds only weak references to timestamped ReferenceHolder
 * objects, while a list keeps each holder strongly reachable for the hard-link duration. A
 * scavenger loop on the scheduler drops expired holders and removes map entries whose holder was
 * collected, and concurrent calls with equal parameters share one in-flight task.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Collections;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;


namespace velneNex.Umbrella.Web.Query.Cache
{
	public class MethodCallCache
	{
		/// <summary>
		/// One cache per owner object, attached under a fixed key, so repeated GetInstance calls
		/// for the same owner return the same cache.
		/// </summary>
		private static WeakAttachedDictionary<object, string> _services
			= new WeakAttachedDictionary<object, string>();

		private readonly IScheduler _scavengingScheduler;

		/// <summary>
		/// How long a value stays strongly held after SetValue; after that its entry lives only as
		/// long as the garbage collector leaves its holder alone.
		/// </summary>
		private readonly TimeSpan _hardLinkDuration;
		/// <summary>
		/// Values are weak references to ReferenceHolder. Keys are Tuple&lt;ParamFunctionHolder,
		/// TParams&gt;, so two wrapped functions never share an entry, and tuple equality makes
		/// equal parameters hit the same entry.
		/// </summary>
		private readonly SynchronizedDictionary<object, WeakReference> _cache
			= new SynchronizedDictionary<object, WeakReference>();
		/// <summary>
		/// Strong references that keep holders alive until the scavenger expires them; every access
		/// locks on the list itself.
		/// </summary>
		private readonly List<ReferenceHolder> _referenceHolder
			= new List<ReferenceHolder>();

		/// <summary>
		/// On the first request for an owner, the cache is built with the default scheduler,
		/// hard-link duration and scavenger period.
		/// </summary>
		public static MethodCallCache GetInstance(object owner)
		{
			return _services.GetValue(owner, "MethodCallCacheHelper", () => new MethodCallCache());
		}

		public MethodCallCache(
			IScheduler scavengingScheduler = null,
			TimeSpan? hardLinkDuration = null,
			TimeSpan? scavengerPeriod = null
			)
		{
			// The scheduler's Now stamps stored values and is the clock for both TTL checks and
			// hard-link expiry.
			_scavengingScheduler = scavengingScheduler ?? Schedulers.Default;
			_hardLinkDuration = hardLinkDuration ?? TimeSpan.FromMinutes(1);

			RegisterScavenger(scavengerPeriod);
		}

		private void RegisterScavenger(TimeSpan? scavengerPeriod = null)
		{
			scavengerPeriod = scavengerPeriod ?? TimeSpan.FromMinutes(1);

			// The scavenger reaches the cache only through this weak reference, so its loop does
			// not keep the cache alive, and the loop ends once the cache is gone.
			var that = new WeakReference(this);

			Scavenger(_scavengingScheduler, scavengerPeriod, that);
		}

		private static void Scavenger(IScheduler scavengingScheduler, TimeSpan? scavengerPeriod, WeakReference that)
		{
			scavengingScheduler.Schedule(async () =>
			{
				while (true)
				{
					var cache = that.Target as MethodCallCache;
					if (that.Target == null)
					{
						scavengerPeriod.ToString();
						break;
					}

					lock (cache._referenceHolder)
					{
						if (cache._referenceHolder.Any())
						{
							// Example: with a one-minute hard-link duration, a holder stamped at
							// time T is dropped on the first pass after T plus one minute; from
							// then on its map entry lasts only until the holder is collected.
							cache._referenceHolder.Remove(p => p.WeakRefenceTimeStamp + cache._hardLinkDuration < cache._scavengingScheduler.Now);
						}
					}

					// Entries whose holder was collected can no longer resolve, so their keys are dropped.
					using (cache._cache.Lock.CreateReaderScope())
					{
						using (cache._cache.Lock.CreateWriterScope())
						{
							// IsAlive is false once the holder has been collected, so that key can
							// never produce a hit again.
							var deadKeys = cache._cache.Target.Where(e => !e.Value.IsAlive).Select(e => e.Key).ToList();
							foreach (var deadKey in deadKeys)
							{
								cache._cache.Target.Remove(deadKey);
							}
						}
					}

					// Passes are spaced by the period, which defaults to one minute when none is
					// given.
					await Task.Delay(scavengerPeriod.Value);
				}
			});
		}
		/// <summary>
		/// Each Create call builds a new holder, so each returned delegate has its own cache space.
		/// The caller-info attributes supply the location shown in debug logs. With no parameters,
		/// Unit.Default is the only key, so all calls share one entry and one in-flight slot.
		/// </summary>
		public Func<CancellationToken, Task<TResult>> Create<TResult>(Func<CancellationToken, Task<TResult>> function, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, Func<TResult> defaultValue = null)
		{
			Func<CancellationToken, Unit, Task<TResult>> executor = new ParamFunctionHolder<TResult, Unit>(this, (ct, _) => function(ct), defaultValue, memberName, sourceFilePath, sourceLineNumber).Executor;
			return ct => executor(ct, Unit.Default);
		}

		public Func<CancellationToken, TParam, Task<TResult>> Create<TResult, TParam>(Func<CancellationToken, TParam, Task<TResult>> function, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, Func<TResult> defaultValue = null)
		{
			return new ParamFunctionHolder<TResult, TParam>(this, (ct, p) => function(ct, p), defaultValue, memberName, sourceFilePath, sourceLineNumber).Executor;
		}

		public Func<CancellationToken, TParam1, TParam2, Task<TResult>> Create<TResult, TParam1, TParam2>(Func<CancellationToken, TParam1, TParam2, Task<TResult>> function, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, Func<TResult> defaultValue = null)
		{
			// Arguments are packed into a Tuple whose equality compares items, so two calls with
			// (1, "a") share an entry.
			Func<CancellationToken, Tuple<TParam1, TParam2>, Task<TResult>> executor = new ParamFunctionHolder<TResult, Tuple<TParam1, TParam2>>(this, (ct, p) => function(ct, p.Item1, p.Item2), defaultValue, memberName, sourceFilePath, sourceLineNumber).Executor;
			return (ct, p1, p2) => executor(ct, Tuple.Create(p1, p2));
		}

		public Func<CancellationToken, TParam1, TParam2, TParam3, Task<TResult>> Create<TResult, TParam1, TParam2, TParam3>(Func<CancellationToken, TParam1, TParam2, TParam3, Task<TResult>> function, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, Func<TResult> defaultValue = null)
		{
			Func<CancellationToken, Tuple<TParam1, TParam2, TParam3>, Task<TResult>> executor = new ParamFunctionHolder<TResult, Tuple<TParam1, TParam2, TParam3>>(this, (ct, p) => function(ct, p.Item1, p.Item2, p.Item3), defaultValue, memberName, sourceFilePath, sourceLineNumber).Executor;
			return (ct, p1, p2, p3) => executor(ct, Tuple.Create(p1, p2, p3));
		}

		public Func<CancellationToken, TParam1, TParam2, TParam3, TParam4, Task<TResult>> Create<TResult, TParam1, TParam2, TParam3, TParam4>(Func<CancellationToken, TParam1, TParam2, TParam3, TParam4, Task<TResult>> function, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, Func<TResult> defaultValue = null)
		{
			Func<CancellationToken, Tuple<TParam1, TParam2, TParam3, TParam4>, Task<TResult>> executor = new ParamFunctionHolder<TResult, Tuple<TParam1, TParam2, TParam3, TParam4>>(this, (ct, p) => function(ct, p.Item1, p.Item2, p.Item3, p.Item4), defaultValue, memberName, sourceFilePath, sourceLineNumber).Executor;
			return (ct, p1, p2, p3, p4) => executor(ct, Tuple.Create(p1, p2, p3, p4));
		}

		/// <summary>
		/// Overwrites any entry for the key. A replaced holder stays strongly held in the list
		/// until it expires.
		/// </summary>
		public void SetValue(object key, object value)
		{
			var timestampedReference = new ReferenceHolder(_scavengingScheduler.Now, value);
			_cache[key] = new WeakReference(timestampedReference);

			lock (_referenceHolder)
			{
				_referenceHolder.Add(timestampedReference);
			}
		}

		/// <summary>
		/// Returns true only while the entry's holder is still alive and either no TTL was given or
		/// the value is younger than it.
		/// </summary>
		public bool GetValue<T>(object key, TimeSpan? ttl, out T value)
		{
			WeakReference rawValue;
			if (_cache.TryGetValue(key, out rawValue))
			{
				var timestampedValue = rawValue.Target as ReferenceHolder;
				if (timestampedValue != null)
				{
					// Example: with a 30-second TTL, a value stored at T is a hit when read at
					// T+10s but a miss at T+45s, even though it is still held.
					if (!ttl.HasValue || _scavengingScheduler.Now - timestampedValue.WeakRefenceTimeStamp < ttl)
					{
						value = (T) timestampedValue.Value;
						return true;
					}
				}
			}

			value = default (T);
			return false;
		}

		/// <summary>
		/// Removes only the map entry; the holder stays in the strong list until it expires.
		/// </summary>
		private void ClearValue<TResult, TParams>(Tuple<ParamFunctionHolder<TResult, TParams>, TParams> key)
		{
			_cache.Remove(key);
		}

		/// <summary>
		/// Calls already running are not cancelled; when they finish, ProcessOriginalCall stores
		/// their results again.
		/// </summary>
		public void Clear()
		{
			_cache.Clear();

			lock (_referenceHolder)
			{
				_referenceHolder.Clear();
			}
		}
		/// <summary>
		/// Its reference identity is part of every key it writes, which separates the entries of
		/// different wrapped functions.
		/// </summary>
		private class ParamFunctionHolder<TResult, TParams>
		{
			private readonly Func<CancellationToken, TParams, Task<TResult>> _source;
			/// <summary>
			/// Pending calls keyed by parameters; an entry exists only while the source call for
			/// those parameters is running.
			/// </summary>
			private readonly SynchronizedDictionary<TParams, TaskCompletionSource<TResult>> _current
				= new SynchronizedDictionary<TParams, TaskCompletionSource<TResult>>();
			private readonly MethodCallCache _service;
			private readonly Func<TResult> _defaultValue;
			private readonly string _memberName;
			private readonly string _sourceFilePath;
			private readonly int _sourceLineNumer;

			public ParamFunctionHolder(MethodCallCache service, Func<CancellationToken, TParams, Task<TResult>> function, Func<TResult> defaultValue, string memberName, string sourceFilePath, int sourceLineNumber)
			{
				_service = service;
				_source = function;
				// Without a supplied default, a CacheOnly miss yields default(TResult).
				_defaultValue = defaultValue ?? Funcs.Create(() => default(TResult));
				_memberName = memberName;
				_sourceFilePath = sourceFilePath;
				_sourceLineNumer = sourceLineNumber;
			}

			/// <summary>
			/// When no transaction is current, the TTL is null, meaning no age limit, and
			/// QueryCacheExtensions.DefaultCachePolicy applies.
			/// </summary>
			public Func<CancellationToken, TParams, Task<TResult>> Executor => async (ct, p) =>
			{
				var ttl = QueryCacheTransaction.Current?.TimeToLive;
				var policy = QueryCacheTransaction.Current?.Policy ?? QueryCacheExtensions.DefaultCachePolicy;

				switch (policy)
				{
					case CachePolicy.CacheOnly:
						// Never invokes the source; a miss returns the default value.
						return ProcessCacheOnly(p, ttl);

					case CachePolicy.CacheThenRefresh:
						return await ProcessCacheThenRefresh(ct, p, ttl);

					case CachePolicy.CacheAndRefresh:
						return await ProcessCacheAndRefresh(ct, p, ttl);

					case CachePolicy.Discard:
						return await ProcessDiscard(ct, p, ttl);

					case CachePolicy.NoCache:
						return await ProcessNoCache(ct, p, ttl);

					default:
						throw new NotSupportedException("The transaction type {0} is not supported".InvariantCultureFormat(policy));
				}
			};

			/// <summary>
			/// Removes the entry and calls the source directly rather than through ProcessCall. Its
			/// result is therefore not stored, and the call is not coalesced with others.
			/// </summary>
			private async Task<TResult> ProcessDiscard(CancellationToken ct, TParams p, TimeSpan? ttl)
			{
				_service.ClearValue(Tuple.Create(this, p));
				return await _source(ct, p);
			}

			private async Task<TResult> ProcessCacheAndRefresh(CancellationToken ct, TParams p, TimeSpan? ttl)
			{
				// The source call starts before the lookup, so it runs even on a hit. A hit
				// returns the cached value at once while the refresh later replaces it in the
				// cache; a miss awaits that same call.
				var setValueTask = ProcessCall(ct, p);

				TResult value;
				if (_service.GetValue(Tuple.Create(this, p), ttl, out value))
				{
					if (this.Log().IsDebugEnabled)
					{
						this.Log().DebugFormat("[METHOD_CACHE_AND_REFRESH_HIT] (Location: {0}:{1}, Params: {2})", _memberName, _sourceLineNumer, p);
					}

					return value;
				}

				if (this.Log().IsDebugEnabled)
				{
					this.Log().DebugFormat("[METHOD_CACHE_AND_REFRESH_MISS] (Location: {0}:{1}, Params: {2})", _memberName, _sourceLineNumer, p);
				}

				return await setValueTask;
			}

			private async Task<TResult> ProcessCacheThenRefresh(CancellationToken ct, TParams p, TimeSpan? ttl)
			{
				TResult value;
				// Unlike CacheAndRefresh, the source is called only on a miss.
				if (_service.GetValue(Tuple.Create(this, p), ttl, out value))
				{
					if (this.Log().IsDebugEnabled)
					{
						this.Log().DebugFormat("[METHOD_CACHE_THEN_REFRESH_HIT] (Location: {0}:{1}, Params: {2})", _memberName, _sourceLineNumer, p);
					}

					return value;
				}

				if (this.Log().IsDebugEnabled)
				{
					this.Log().DebugFormat("[METHOD_CACHE_THEN_REFRESH_MISS] (Location: {0}:{1}, Params: {2})", _memberName, _sourceLineNumer, p);
				}

				return await ProcessCall(ct, p);
			}

			private TResult ProcessCacheOnly(TParams p, TimeSpan? ttl)
			{
				TResult value;
				if (_service.GetValue(Tuple.Create(this, p), ttl, out value))
				{
					if (this.Log().IsDebugEnabled)
					{
						this.Log().DebugFormat("[METHOD_CACHE_ONLY_HIT] (Location: {0}:{1}, Params: {2})", _memberName, _sourceLineNumer, p);
					}

					return value;
				}

				if (this.Log().IsDebugEnabled)
				{
					this.Log().DebugFormat("[METHOD_CACHE_ONLY_MISS] (Location: {0}:{1}, Params: {2})", _memberName, _sourceLineNumer, p);
				}

				return _defaultValue();
			}

			/// <summary>
			/// Skips the lookup, but ProcessCall still stores the fresh result for later callers.
			/// </summary>
			private async Task<TResult> ProcessNoCache(CancellationToken ct, TParams p, TimeSpan? ttl)
			{
				if (this.Log().IsDebugEnabled)
				{
					this.Log().DebugFormat("[METHOD_NO_CACHE] (Location: {0}:{1}, Params: {2})", _memberName, _sourceLineNumer, p);
				}

				return await ProcessCall(ct, p);
			}

			private async Task<TResult> ProcessCall(CancellationToken ct, TParams p)
			{
				// The first caller for a parameter creates the completion source and runs the
				// source; later callers with equal parameters find it and await the same task.
				var tcs = default(TaskCompletionSource<TResult>);
				var isNew = false;
				using (_current.Lock.CreateReaderScope())
				{
					if (!_current.Target.TryGetValue(p, out tcs))
					{
						using (_current.Lock.CreateWriterScope())
						{
							_current.Target[p] = tcs = new TaskCompletionSource<TResult>();
							isNew = true;
						}
					}
				}

				if (isNew)
				{
					try
					{
						// Success and failure are both forwarded through the completion source, so
						// every coalesced caller sees the same result or exception.
						var result = await ProcessOriginalCall(ct, p);
						tcs.TrySetResult(result);
					}
					catch (Exception e)
					{
						tcs.SetException(e);
					}
				}
				else if (this.Log().IsDebugEnabled)
				{
					this.Log().DebugFormat("[METHOD_COALESCE] (Location: {0}:{1}, Params: {2})", _memberName, _sourceLineNumer, p);
				}

				return await tcs.Task;
			}

			/// <summary>
			/// The finally block clears the pending slot even when the source throws, so the next
			/// call retries. Exceptions are never written to the cache.
			/// </summary>
			private async Task<TResult> ProcessOriginalCall(CancellationToken ct, TParams p)
			{
				try
				{
					var value = await _source(ct, p);
					_service.SetValue(Tuple.Create(this, p), value);

					if (this.Log().IsDebugEnabled)
					{
						this.Log().DebugFormat("[METHOD_CACHE_ADD] (Location: {0}:{1}, Params: {2})", _memberName, _sourceLineNumer, p);
					}

					return value;
				}
				finally
				{
					_current.Remove(p);
				}
			}
		}

		/// <summary>
		/// Its lifetime decides whether a map entry can still hit. Its timestamp is used both for
		/// TTL checks and for hard-link expiry.
		/// </summary>
		private class ReferenceHolder
		{
			public object Value { get; private set; }
			public DateTimeOffset WeakRefenceTimeStamp { get; private set; }

			public ReferenceHolder(DateTimeOffset timestamp, object value)
			{
				WeakRefenceTimeStamp = timestamp;
				Value = value;
			}
		}
	}
}
