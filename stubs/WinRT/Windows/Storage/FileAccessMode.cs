// Part of the stand-in for the Windows Runtime.
namespace Windows.Storage
{
	public enum FileAccessMode
	{
		Read = 0,
		ReadWrite = 1,
	}
}
