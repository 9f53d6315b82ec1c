/*
 * Processes raw pixel bytes of the given width and height asynchronously.
 */
namespace velneNex.Umbrella.Views.Contracts
{
	public interface IImageProcessing
	{
		IAsyncValue<byte[]> ProcessPixels(byte[] pixels, uint width, uint height);
	}
}
