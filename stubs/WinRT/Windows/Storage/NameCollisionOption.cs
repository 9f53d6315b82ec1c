// Part of the stand-in for the Windows Runtime.
namespace Windows.Storage
{
	/// <summary>What to do when a file renamed, moved or copied meets one of the same name.</summary>
	public enum NameCollisionOption
	{
		GenerateUniqueName = 0,
		ReplaceExisting = 1,
		FailIfExists = 2,
	}
}
