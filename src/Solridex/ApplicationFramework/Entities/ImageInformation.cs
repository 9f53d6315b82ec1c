/*
 * Immutable image bytes together with their height and width.
 */
using velneNex.Umbrella;

namespace ApplicationFramework.Entities
{
	[Immutable]
	public class ImageInformation
	{
		public byte[] ImageBytes { get; }
		public uint Height { get; }
		public uint Width { get; }

		public ImageInformation(byte[] imageBytes, uint height, uint width)
		{
			ImageBytes = imageBytes;
			Height = height;
			Width = width;
		}

		/// <summary>
		/// True only when both dimensions are nonzero and the byte array is non-null and non-empty;
		/// the dimensions are checked first.
		/// </summary>
		public bool HasImage()
		{
			if (Height <= 0 || Width <= 0)
			{
				return false;
			}

			return ImageBytes != null && ImageBytes.Length != 0;
		}
	}
}
