// Part of the stand-in for the Windows Runtime.
namespace Windows.Graphics.Imaging
{
	public enum BitmapPixelFormat
	{
		Bgra8 = 87,
	}
}
