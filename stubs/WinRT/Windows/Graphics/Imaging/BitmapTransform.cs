// Part of the stand-in for the Windows Runtime.
namespace Windows.Graphics.Imaging
{
	/// <summary>Scale and rotation to apply to an image (zero scaled sides mean "keep the size").</summary>
	public sealed class BitmapTransform
	{
		public uint ScaledWidth { get; set; }
		public uint ScaledHeight { get; set; }
		public BitmapRotation Rotation { get; set; }

		internal bool IsIdentityFor(uint width, uint height)
			=> Rotation == BitmapRotation.None
				&& (ScaledWidth == 0 || ScaledWidth == width)
				&& (ScaledHeight == 0 || ScaledHeight == height);

		/// <summary>The image scaled (a zero side keeps its size), then turned, as the platform applies a transform.</summary>
		internal PixelImage Apply(PixelImage image)
		{
			var width = ScaledWidth == 0 ? image.Width : (int)ScaledWidth;
			var height = ScaledHeight == 0 ? image.Height : (int)ScaledHeight;
			return image.Scale(width, height).Rotate(Rotation);
		}
	}
}
