// Part of the stand-in for the Windows Runtime.
namespace Windows.Storage.Provider
{
	public enum WriteActivationMode
	{
		ReadOnly = 0,
		NotNeeded = 1,
		AfterWrite = 2,
	}
}
