// Part of the stand-in for the Windows Runtime.
namespace Windows.Graphics.Imaging
{
	public enum BitmapPixelFormat
	{
		Unknown = 0,
		Rgba16 = 12,
		Rgba8 = 30,
		Bgra8 = 87,
		Gray8 = 62,
	}
}
