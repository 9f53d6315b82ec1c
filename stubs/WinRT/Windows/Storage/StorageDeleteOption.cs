// Part of the stand-in for the Windows Runtime.
namespace Windows.Storage
{
	public enum StorageDeleteOption
	{
		Default = 0,
		PermanentDelete = 1,
	}
}
