// Part of the stand-in for the Windows Runtime.
using Windows.Foundation;
using Windows.Storage.FileProperties;

namespace Windows.Storage
{
	/// <summary>What a file or folder shows the user: name, type, thumbnail, content properties.</summary>
	public interface IStorageItemProperties
	{
		string DisplayName { get; }
		StorageItemContentProperties Properties { get; }
		IAsyncOperation<StorageItemThumbnail> GetThumbnailAsync(ThumbnailMode mode);
		IAsyncOperation<StorageItemThumbnail> GetThumbnailAsync(ThumbnailMode mode, uint requestedSize);
	}
}
