// Part of the stand-in for the Windows Runtime.
namespace Windows.Foundation.Metadata
{
	public enum Platform
	{
		Windows = 0,
	}
}
