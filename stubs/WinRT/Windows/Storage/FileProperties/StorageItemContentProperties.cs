// Part of the stand-in for the Windows Runtime.
using System.IO;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Graphics.Imaging;

namespace Windows.Storage.FileProperties
{
	/// <summary>Properties read from a file's content.</summary>
	public sealed class StorageItemContentProperties
	{
		private readonly StorageFile _file;

		internal StorageItemContentProperties(StorageFile file)
		{
			_file = file;
		}

		/// <summary>
		/// Width, height and orientation of an image file (PNG, JPEG, GIF, BMP); a file that is not an image
		/// has zero width and height.
		/// </summary>
		public IAsyncOperation<ImageProperties> GetImagePropertiesAsync()
		{
			var path = _file.Path;
			return AsyncInfo.Run(ct => StorageIO.Run(() =>
			{
				if (!File.Exists(path)) throw StorageIO.FileMissing(path);
				var header = ImageHeader.Read(File.ReadAllBytes(path));
				return header == null
					? new ImageProperties(0, 0, PhotoOrientation.Unspecified)
					: new ImageProperties(header.Width, header.Height, (PhotoOrientation)header.ExifOrientation);
			}));
		}
	}
}
