// Part of the stand-in for the Windows Runtime.
namespace Windows.Graphics.Imaging
{
	public enum ExifOrientationMode
	{
		IgnoreExifOrientation = 0,
		RespectExifOrientation = 1,
	}
}
