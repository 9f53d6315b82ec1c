// Part of the stand-in for the Windows Runtime.
namespace Windows.Graphics.Imaging
{
	/// <summary>Decoded pixels of an image.</summary>
	public sealed class PixelDataProvider
	{
		private byte[] _pixels;

		internal PixelDataProvider(byte[] pixels)
		{
			_pixels = pixels;
		}

		/// <summary>Hands the pixel bytes over (the provider keeps none).</summary>
		public byte[] DetachPixelData()
		{
			var pixels = _pixels ?? new byte[0];
			_pixels = null;
			return pixels;
		}
	}
}
