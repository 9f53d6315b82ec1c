// Part of the stand-in for the Windows Runtime.
using Windows.Foundation;

namespace Windows.Storage.Streams
{
	/// <summary>Something that can be opened for reading from start to end.</summary>
	public interface IInputStreamReference
	{
		IAsyncOperation<IInputStream> OpenSequentialReadAsync();
	}
}
