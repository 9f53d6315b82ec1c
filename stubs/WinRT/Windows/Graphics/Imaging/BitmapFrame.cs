// Part of the stand-in for the Windows Runtime.
namespace Windows.Graphics.Imaging
{
	/// <summary>One frame of a decoded image.</summary>
	public class BitmapFrame
	{
		internal BitmapFrame(uint pixelWidth, uint pixelHeight)
		{
			PixelWidth = pixelWidth;
			PixelHeight = pixelHeight;
		}

		public uint PixelWidth { get; }
		public uint PixelHeight { get; }
	}
}
