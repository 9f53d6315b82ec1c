// Part of the stand-in for the Windows Runtime.
namespace Windows.Foundation.Metadata
{
	public enum DeprecationType
	{
		Deprecate = 0,
		Remove = 1,
	}
}
