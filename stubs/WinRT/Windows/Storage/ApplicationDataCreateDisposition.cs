// Part of the stand-in for the Windows Runtime.
namespace Windows.Storage
{
	public enum ApplicationDataCreateDisposition
	{
		/// <summary>Create the container when it does not exist.</summary>
		Always = 0,

		/// <summary>Only open an existing container.</summary>
		Existing = 1,
	}
}
