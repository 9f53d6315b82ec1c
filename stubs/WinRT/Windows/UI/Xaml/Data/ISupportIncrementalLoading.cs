// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation;

namespace Windows.UI.Xaml.Data
{
	public interface ISupportIncrementalLoading
	{
		bool HasMoreItems { get; }

		IAsyncOperation<LoadMoreItemsResult> LoadMoreItemsAsync(uint count);
	}
}
