// Part of the stand-in for the Windows Runtime.
namespace Windows.Storage.FileProperties
{
	/// <summary>How a photo is stored relative to upright (the EXIF orientation values).</summary>
	public enum PhotoOrientation
	{
		Unspecified = 0,
		Normal = 1,
		FlipHorizontal = 2,
		Rotate180 = 3,
		FlipVertical = 4,
		Transpose = 5,
		Rotate270 = 6,
		Transverse = 7,
		Rotate90 = 8,
	}
}
