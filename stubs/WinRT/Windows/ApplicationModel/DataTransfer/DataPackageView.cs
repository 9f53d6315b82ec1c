// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage;
using Windows.Storage.Streams;

namespace Windows.ApplicationModel.DataTransfer
{
	/// <summary>Shared data as the receiving app reads it; data behind a provider is asked for when read.</summary>
	public sealed class DataPackageView
	{
		private readonly Dictionary<string, object> _values;
		private readonly Dictionary<string, DataProviderHandler> _providers;

		internal DataPackageView(Dictionary<string, object> values, Dictionary<string, DataProviderHandler> providers, DataPackagePropertySet properties)
		{
			_values = values;
			_providers = providers;
			Properties = properties;
		}

		public DataPackagePropertySet Properties { get; }

		public bool Contains(string formatId) => _values.ContainsKey(formatId) || _providers.ContainsKey(formatId);

		public IAsyncOperation<string> GetTextAsync() => Get<string>(StandardDataFormats.Text);
		public IAsyncOperation<Uri> GetUriAsync() => Get<Uri>(StandardDataFormats.Uri);
		public IAsyncOperation<string> GetRtfAsync() => Get<string>(StandardDataFormats.Rtf);
		public IAsyncOperation<RandomAccessStreamReference> GetBitmapAsync() => Get<RandomAccessStreamReference>(StandardDataFormats.Bitmap);

		public IAsyncOperation<IReadOnlyList<IStorageItem>> GetStorageItemsAsync()
			=> AsyncInfo.Run(async ct => (IReadOnlyList<IStorageItem>)((await GetAsync(StandardDataFormats.StorageItems).ConfigureAwait(false)) as IEnumerable<IStorageItem>)?.ToList());

		private IAsyncOperation<T> Get<T>(string formatId) where T : class
			=> AsyncInfo.Run(async ct => (T)await GetAsync(formatId).ConfigureAwait(false));

		private async Task<object> GetAsync(string formatId)
		{
			if (_values.TryGetValue(formatId, out var value)) return value;
			if (!_providers.TryGetValue(formatId, out var provider))
			{
				throw new InvalidOperationException("The package holds no data of the format " + formatId);
			}
			var request = new DataProviderRequest(formatId, DateTimeOffset.Now.AddSeconds(30));
			provider(request);
			return await request.WaitAsync().ConfigureAwait(false);
		}
	}
}
