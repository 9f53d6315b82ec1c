// Part of the stand-in for the Windows Runtime.
namespace Windows.Storage.FileProperties
{
	/// <summary>Size and orientation of an image file, read from its header.</summary>
	public sealed class ImageProperties
	{
		internal ImageProperties(uint width, uint height, PhotoOrientation orientation)
		{
			Width = width;
			Height = height;
			Orientation = orientation;
		}

		public uint Width { get; }
		public uint Height { get; }
		public PhotoOrientation Orientation { get; }
	}
}
