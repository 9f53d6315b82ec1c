// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation;
using Windows.Storage.FileProperties;

namespace Windows.Storage
{
	/// <summary>A file or a folder.</summary>
	public interface IStorageItem
	{
		string Name { get; }
		string Path { get; }
		IAsyncAction DeleteAsync();
		IAsyncAction DeleteAsync(StorageDeleteOption option);
		IAsyncOperation<BasicProperties> GetBasicPropertiesAsync();
	}
}
