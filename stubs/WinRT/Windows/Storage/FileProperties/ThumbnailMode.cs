// Part of the stand-in for the Windows Runtime.
namespace Windows.Storage.FileProperties
{
	public enum ThumbnailMode
	{
		PicturesView = 0,
		VideosView = 1,
		MusicView = 2,
		DocumentsView = 3,
		ListView = 4,
		SingleItem = 5,
	}
}
