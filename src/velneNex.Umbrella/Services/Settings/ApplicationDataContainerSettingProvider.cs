using System;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using velneNex.Umbrella.Patterns.Serialization;
using velneNex.Umbrella.Services.Contract.Settings;
using Windows.Storage;

namespace velneNex.Umbrella.Services.Settings
{
	/// <summary>
	/// Keeps each setting in a data container (e.g. the app's local settings), as the bytes the
	/// serializer writes; writes run on the given scheduler, reads at once (the container is
	/// read from memory). A setting that is not stored reads as the default of its type.
	/// </summary>
	public class ApplicationDataContainerSettingProvider : ISettingProvider
	{
		private readonly IScheduler _scheduler;
		private readonly ISerializer _serializer;
		private readonly ApplicationDataContainer _container;

		public ApplicationDataContainerSettingProvider(IScheduler scheduler, ISerializer serializer, ApplicationDataContainer container)
		{
			if (scheduler == null)
			{
				throw new ArgumentNullException(nameof(scheduler));
			}

			if (serializer == null)
			{
				throw new ArgumentNullException(nameof(serializer));
			}

			if (container == null)
			{
				throw new ArgumentNullException(nameof(container));
			}

			_scheduler = scheduler;
			_serializer = serializer;
			_container = container;
		}

		public IAsyncValue<T> GetValue<T>(string name)
		{
			return AsyncValue.DeferredStart(() =>
			{
				object raw;
				if (!_container.Values.TryGetValue(name, out raw) || raw == null)
				{
					return default(T);
				}

				var bytes = raw as byte[];
				if (bytes == null)
				{
					// A value put in the container directly, not through a provider.
					return (T)raw;
				}

				using (var stream = new MemoryStream(bytes))
				{
					return _serializer.Deserialize<T>(stream);
				}
			});
		}

		public IAsyncValue<Unit> SetValue<T>(string name, T value)
		{
			return AsyncValue.DeferredStart(() =>
			{
				using (var memory = new MemoryStream())
				{
					using (var serialized = _serializer.Serialize(value))
					{
						serialized.CopyTo(memory);
					}

					_container.Values[name] = memory.ToArray();
				}
			}, _scheduler);
		}

		public IAsyncValue<string[]> GetAllKeys()
		{
			return AsyncValue.DeferredStart(() => _container.Values.Keys.ToArray());
		}

		public IAsyncValue<Unit> ClearValue(string name)
		{
			return AsyncValue.DeferredStart(() => { _container.Values.Remove(name); }, _scheduler);
		}
	}
}
