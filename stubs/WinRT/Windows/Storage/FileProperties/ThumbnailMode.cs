// Part of the stand-in for the Windows Runtime.
namespace Windows.Storage.FileProperties
{
	public enum ThumbnailMode
	{
		PicturesView = 0,
	}
}
