// Part of the stand-in for the Windows Runtime.
namespace Windows.Foundation.Collections
{
	/// <summary>How an observable collection changed.</summary>
	public enum CollectionChange
	{
		Reset = 0,
		ItemInserted = 1,
		ItemRemoved = 2,
		ItemChanged = 3,
	}
}
