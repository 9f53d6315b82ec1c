// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using Windows.Storage.Streams;

namespace Windows.ApplicationModel.DataTransfer
{
	/// <summary>Data to share, by format: values set now, or providers asked when the data is read.</summary>
	public sealed class DataPackage
	{
		private readonly object _gate = new object();
		private readonly Dictionary<string, object> _values = new Dictionary<string, object>(StringComparer.Ordinal);
		/// <summary>
		/// Providers are only stored here and never called, unlike Windows, which calls one when a
		/// receiving app reads its format.
		/// </summary>
		private readonly Dictionary<string, DataProviderHandler> _providers = new Dictionary<string, DataProviderHandler>(StringComparer.Ordinal);

		public DataPackagePropertySet Properties { get; } = new DataPackagePropertySet();

		public void SetData(string formatId, object value)
		{
			if (formatId == null) throw new ArgumentNullException(nameof(formatId));
			lock (_gate)
			{
				_providers.Remove(formatId);
				_values[formatId] = value;
			}
		}

		public void SetDataProvider(string formatId, DataProviderHandler delayRenderer)
		{
			if (formatId == null) throw new ArgumentNullException(nameof(formatId));
			if (delayRenderer == null) throw new ArgumentNullException(nameof(delayRenderer));
			lock (_gate)
			{
				_values.Remove(formatId);
				_providers[formatId] = delayRenderer;
			}
		}

		public void SetText(string value) => SetData(StandardDataFormats.Text, value ?? throw new ArgumentNullException(nameof(value)));
		public void SetUri(Uri value) => SetData(StandardDataFormats.Uri, value ?? throw new ArgumentNullException(nameof(value)));
		public void SetWebLink(Uri value) => SetData(StandardDataFormats.WebLink, value ?? throw new ArgumentNullException(nameof(value)));
		public void SetApplicationLink(Uri value) => SetData(StandardDataFormats.ApplicationLink, value ?? throw new ArgumentNullException(nameof(value)));
		public void SetBitmap(RandomAccessStreamReference value) => SetData(StandardDataFormats.Bitmap, value ?? throw new ArgumentNullException(nameof(value)));
	}
}
