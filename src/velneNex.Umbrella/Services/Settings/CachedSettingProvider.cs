/*
 * Wraps another setting provider with an in-memory cache keyed by setting name. Reads check the
 * cache under a lock and call the wrapped provider only on a miss, then store what it returns.
 * Writes and clears call the wrapped provider first and touch the cache only in the continuation
 * that follows its result. Key listing is passed straight through.
 */
using System.Collections.Generic;
using System.Reactive;
using velneNex.Umbrella.Services.Contract.Settings;
using System.Reactive.Concurrency;

namespace velneNex.Umbrella.Services.Settings
{
	public class CachedSettingProvider : ISettingProvider
	{
		private readonly ISettingProvider _source;
		private readonly IScheduler _scheduler;
		private readonly object _gate = new object();
		/// <summary>
		/// Values are stored boxed as object, and every read or write of this dictionary takes
		/// _gate.
		/// </summary>
		private readonly Dictionary<string, object> _cache = new Dictionary<string, object>();

		public CachedSettingProvider(ISettingProvider source, IScheduler scheduler)
		{
			_source = source;
			_scheduler = scheduler;
		}

		public IAsyncValue<Unit> ClearValue(string name)
		{
			return _source.ClearValue(name)
				.SelectValue(async _ =>
				{
					lock (_gate)
					{
						// Removing the entry makes the next GetValue for this name go back to the
						// wrapped provider.
						_cache.Remove(name);
					}

					return Unit.Default;
				}, _scheduler);
		}

		public IAsyncValue<string[]> GetAllKeys()
		{
			return _source.GetAllKeys();
		}

		public IAsyncValue<TValue> GetValue<TValue>(string name)
		{
			return AsyncValue.Defer(() =>
			{
				lock (_gate)
				{
					object value;
					if (_cache.TryGetValue(name, out value))
					{
						// The boxed value is cast to the requested type, so a name written as int
						// and later read as string throws InvalidCastException.
						return AsyncValue.Return((TValue)value, _scheduler);
					}
				}

				return _source.GetValue<TValue>(name)
					.SelectValue(async value =>
					{
						lock (_gate)
						{
							_cache[name] = value;
						}

						return value;
					}, _scheduler);
			})
			.SubscribeOn(_scheduler)
			.AsAsyncValue();
		}

		public IAsyncValue<Unit> SetValue<T>(string name, T value)
		{
			return _source.SetValue(name, value)
				.SelectValue(async _ =>
				{
					lock (_gate)
					{
						_cache[name] = value;
					}

					return Unit.Default;
				}, _scheduler);
		}
	}
}
