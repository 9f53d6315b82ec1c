// Part of the stand-in for the Windows Runtime.
namespace Windows.Storage.Pickers.Provider
{
	public enum AddFileResult
	{
		Added = 0,
		AlreadyAdded = 1,
		NotAllowed = 2,
	}
}
