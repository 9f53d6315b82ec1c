// Part of the stand-in for the Windows Runtime.
namespace Windows.Storage.Pickers
{
	public enum PickerViewMode
	{
		List = 0,
		Thumbnail = 1,
	}
}
