// Part of the stand-in for the Windows Runtime.
namespace Windows.Foundation
{
	/// <summary>The state of an asynchronous operation.</summary>
	public enum AsyncStatus
	{
		Started = 0,
		Completed = 1,
		Canceled = 2,
		Error = 3,
	}
}
