// Part of the stand-in for the Windows Runtime.
namespace Windows.Storage
{
	public enum ApplicationDataLocality
	{
		Local = 0,
		Roaming = 1,
	}
}
