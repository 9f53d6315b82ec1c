// Part of the stand-in for the Windows Runtime.
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Storage
{
	/// <summary>A file.</summary>
	public interface IStorageFile : IStorageItem, IRandomAccessStreamReference, IInputStreamReference
	{
		string FileType { get; }
		string ContentType { get; }
		IAsyncOperation<IRandomAccessStream> OpenAsync(FileAccessMode accessMode);
		IAsyncOperation<StorageStreamTransaction> OpenTransactedWriteAsync();
		IAsyncAction CopyAndReplaceAsync(IStorageFile fileToReplace);
		IAsyncAction MoveAsync(IStorageFolder destinationFolder);
		IAsyncAction MoveAsync(IStorageFolder destinationFolder, string desiredNewName);
		IAsyncAction MoveAsync(IStorageFolder destinationFolder, string desiredNewName, NameCollisionOption option);
		IAsyncAction MoveAndReplaceAsync(IStorageFile fileToReplace);
	}
}
