/*
 * A named image decoder that says whether it can read a file, optionally given its stream, and
 * decodes it to a BitmapSource.
 */
namespace velneNex.Umbrella.Views.Behaviors
{
	using System.IO;
	using Windows.UI.Xaml.Media.Imaging;

	public interface IImageDecoder
	{
		string Name { get; }

		bool CanDecode(string fileName, Stream stream = null);

		BitmapSource Decode(string fileName, Stream stream, BitmapCreateOptions createOptions);
	}
}
