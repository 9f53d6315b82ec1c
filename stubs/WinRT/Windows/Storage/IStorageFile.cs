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
	}
}
