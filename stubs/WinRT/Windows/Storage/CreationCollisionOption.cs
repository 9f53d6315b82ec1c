// Part of the stand-in for the Windows Runtime.
namespace Windows.Storage
{
	/// <summary>What to do when a file or folder to create already exists.</summary>
	public enum CreationCollisionOption
	{
		GenerateUniqueName = 0,
		ReplaceExisting = 1,
		FailIfExists = 2,
		OpenIfExists = 3,
	}
}
