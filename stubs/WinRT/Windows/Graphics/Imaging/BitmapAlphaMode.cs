// Part of the stand-in for the Windows Runtime.
namespace Windows.Graphics.Imaging
{
	public enum BitmapAlphaMode
	{
		Premultiplied = 0,
		Straight = 1,
		Ignore = 2,
	}
}
