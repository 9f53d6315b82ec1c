// Part of the stand-in for the Windows Runtime.
namespace Windows.System.UserProfile
{
	/// <summary>The user's language preferences. Only its namespace is used: interfaces in part 008 import it.</summary>
	public static class GlobalizationPreferences
	{
	}
}
