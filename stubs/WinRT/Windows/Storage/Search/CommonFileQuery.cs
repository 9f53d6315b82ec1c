// Part of the stand-in for the Windows Runtime.
namespace Windows.Storage.Search
{
	/// <summary>How a folder lists its files.</summary>
	public enum CommonFileQuery
	{
		DefaultQuery = 0,
		OrderByName = 1,
	}
}
