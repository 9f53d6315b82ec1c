// Part of the stand-in for the Windows Runtime.
namespace Windows.Phone.System.UserProfile
{
	/// <summary>The lock screen provider. Only its namespace is used: interfaces in part 008 import it.</summary>
	public static class LockScreenManager
	{
	}
}
