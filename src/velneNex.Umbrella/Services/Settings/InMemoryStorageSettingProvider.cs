using System.Collections.Concurrent;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using velneNex.Umbrella.Services.Contract.Settings;

namespace velneNex.Umbrella.Services.Settings
{
	/// <summary>
	/// Keeps the settings in memory only, for the life of the provider; every access runs on the
	/// given scheduler. A setting that is not stored reads as the default of its type.
	/// </summary>
	public class InMemoryStorageSettingProvider : ISettingProvider
	{
		private readonly IScheduler _scheduler;
		private readonly ConcurrentDictionary<string, object> _values = new ConcurrentDictionary<string, object>();

		public InMemoryStorageSettingProvider(IScheduler scheduler)
		{
			_scheduler = scheduler;
		}

		public IAsyncValue<T> GetValue<T>(string name)
		{
			return AsyncValue.DeferredStart(() =>
			{
				object value;
				return _values.TryGetValue(name, out value) && value != null ? (T)value : default(T);
			}, _scheduler);
		}

		public IAsyncValue<Unit> SetValue<T>(string name, T value)
		{
			return AsyncValue.DeferredStart(() => { _values[name] = value; }, _scheduler);
		}

		public IAsyncValue<string[]> GetAllKeys()
		{
			return AsyncValue.DeferredStart(() => _values.Keys.ToArray(), _scheduler);
		}

		public IAsyncValue<Unit> ClearValue(string name)
		{
			return AsyncValue.DeferredStart(() =>
			{
				object removed;
				_values.TryRemove(name, out removed);
			}, _scheduler);
		}
	}
}
