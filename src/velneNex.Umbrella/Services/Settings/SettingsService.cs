using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using velneNex.Umbrella.Services.Contract.Settings;

namespace velneNex.Umbrella.Services.Settings
{
	/// <summary>
	/// Settings keyed by <typeparamref name="TKey"/> (stored under the key's string form) over a
	/// setting provider. <see cref="GetValue{TValue}(TKey, Func{TValue})"/> gives the stored value,
	/// or the default when the key is not stored, then the new value each time the key is set or
	/// cleared through this service.
	/// </summary>
	public class SettingsService<TKey> : ISettingsService<TKey>, IDisposable
	{
		private readonly ISettingProvider _provider;

		/// <summary>
		/// The name of each setting written or cleared through this service, once the provider has
		/// done it.
		/// </summary>
		private readonly Subject<string> _changed = new Subject<string>();

		/// <param name="provider">Stores the settings; its writes run on its own scheduler.</param>
		/// <param name="scheduler">Not used: the reads are made at once (see <see cref="GetValue{TValue}(TKey, Func{IAsyncValue{TValue}})"/>).</param>
		public SettingsService(ISettingProvider provider, IScheduler scheduler)
		{
			if (provider == null)
			{
				throw new ArgumentNullException(nameof(provider));
			}

			_provider = provider;
		}

		public IObservable<TValue> GetValue<TValue>(TKey key, Func<TValue> defaultSelector = null)
		{
			return GetValue(
				key,
				() => AsyncValue.Return(defaultSelector == null ? default(TValue) : defaultSelector()));
		}

		public IObservable<TValue> GetValue<TValue>(TKey key, Func<IAsyncValue<TValue>> defaultSelector)
		{
			var name = ToName(key);

			// The changes are watched before the stored value is read, so a write made meanwhile
			// is not missed; each read is finished before the next one starts, keeping the order
			// of the writes. The reads are made at once, on the subscriber's thread and then on the
			// writer's: observers learn of a write in the order they subscribed, each before the
			// next one can act on it (the sign-in prerequisite reads GetStartedShown on a sign-in
			// before its get started step sets it).
			return Observable.Defer(() =>
				_changed
					.Where(changed => changed == name)
					.Select(_ => Unit.Default)
					.StartWith(Unit.Default)
					.Select(_ => Read(name, defaultSelector))
					.Concat());
		}

		public IAsyncValue<Unit> SetValue<TValue>(TKey key, TValue value)
		{
			var name = ToName(key);

			return _provider
				.SetValue(name, value)
				.Do(_ => Changed(name))
				.AsAsyncValue();
		}

		public IAsyncValue<TKey[]> GetAllKeys(Func<string, TKey> stringToTKeyConverter = null)
		{
			var converter = stringToTKeyConverter ?? (name => (TKey)(object)name);

			return _provider
				.GetAllKeys()
				.Select(names => names.Select(converter).ToArray());
		}

		public IAsyncValue<Unit> ClearValue(TKey key)
		{
			var name = ToName(key);

			return _provider
				.ClearValue(name)
				.Do(_ => Changed(name))
				.AsAsyncValue();
		}

		public void Dispose()
		{
			_changed.Dispose();
		}

		private void Changed(string name)
		{
			// Writes may end on several threads at once; the subject takes one at a time.
			lock (_changed)
			{
				_changed.OnNext(name);
			}
		}

		/// <summary>
		/// The stored value of <paramref name="name"/>, or the default when it is not stored.
		/// </summary>
		private IObservable<TValue> Read<TValue>(string name, Func<IAsyncValue<TValue>> defaultSelector)
		{
			return _provider
				.GetAllKeys()
				.SelectMany(names => names.Contains(name)
					? (IObservable<TValue>)_provider.GetValue<TValue>(name)
					: (defaultSelector == null ? Observable.Return(default(TValue)) : defaultSelector()));
		}

		private static string ToName(TKey key)
		{
			if (key == null)
			{
				throw new ArgumentNullException(nameof(key));
			}

			return key.ToString();
		}
	}
}
