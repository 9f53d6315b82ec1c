// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using Windows.Foundation;
using Windows.Storage;
using Windows.Storage.Streams;

namespace Windows.ApplicationModel.DataTransfer
{
	/// <summary>
	/// Shared data as the receiving app reads it. The stand-in's host never activates the app as a share target, so it
	/// makes no view: there is no shared data to read.
	/// </summary>
	public sealed class DataPackageView
	{
		private DataPackageView()
		{
		}

		public bool Contains(string formatId) => throw NoSharedData();
		public IAsyncOperation<string> GetTextAsync() => throw NoSharedData();
		public IAsyncOperation<Uri> GetUriAsync() => throw NoSharedData();
		public IAsyncOperation<string> GetRtfAsync() => throw NoSharedData();
		public IAsyncOperation<RandomAccessStreamReference> GetBitmapAsync() => throw NoSharedData();
		public IAsyncOperation<IReadOnlyList<IStorageItem>> GetStorageItemsAsync() => throw NoSharedData();

		private static NotSupportedException NoSharedData()
			=> new NotSupportedException("The stand-in for the Windows Runtime receives no data shared by other apps.");
	}
}
