// Part of the stand-in for the Windows Runtime.
namespace Windows.Graphics.Imaging
{
	public enum BitmapRotation
	{
		None = 0,
		Clockwise90Degrees = 1,
		Clockwise180Degrees = 2,
		Clockwise270Degrees = 3,
	}
}
