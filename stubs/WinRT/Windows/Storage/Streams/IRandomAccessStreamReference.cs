// Part of the stand-in for the Windows Runtime.
using Windows.Foundation;

namespace Windows.Storage.Streams
{
	/// <summary>Something that can be opened as a random-access stream for reading.</summary>
	public interface IRandomAccessStreamReference
	{
		IAsyncOperation<IRandomAccessStreamWithContentType> OpenReadAsync();
	}
}
