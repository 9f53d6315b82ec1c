// Part of the stand-in for the Windows Runtime.
namespace Windows.Phone.System.UserProfile
{
	/// <summary>Whether this app provides the lock screen: it does not. (The namespace is imported by interfaces in part 008.)</summary>
	public static class LockScreenManager
	{
		public static bool IsProvidedByCurrentApplication => false;
	}
}
