// Part of the stand-in for the Windows Runtime.
using System.Collections.Generic;
using Windows.Foundation;

namespace Windows.Storage
{
	/// <summary>A folder.</summary>
	public interface IStorageFolder : IStorageItem
	{
		IAsyncOperation<StorageFile> CreateFileAsync(string desiredName, CreationCollisionOption options);
		IAsyncOperation<StorageFile> GetFileAsync(string name);
		IAsyncOperation<StorageFolder> GetFolderAsync(string name);
	}
}
