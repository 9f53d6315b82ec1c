// Part of the stand-in for the Windows Runtime.
namespace Windows.Storage.Provider
{
	public enum WriteActivationMode
	{
		AfterWrite = 2,
	}
}
