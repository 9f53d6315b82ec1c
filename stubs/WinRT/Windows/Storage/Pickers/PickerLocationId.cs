// Part of the stand-in for the Windows Runtime.
namespace Windows.Storage.Pickers
{
	public enum PickerLocationId
	{
		DocumentsLibrary = 0,
		Downloads = 3,
		MusicLibrary = 5,
		PicturesLibrary = 6,
		VideosLibrary = 7,
	}
}
