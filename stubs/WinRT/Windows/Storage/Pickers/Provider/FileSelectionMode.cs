// Part of the stand-in for the Windows Runtime.
namespace Windows.Storage.Pickers.Provider
{
	public enum FileSelectionMode
	{
		Single = 0,
		Multiple = 1,
	}
}
