// Part of the stand-in for the Windows Runtime.
using System.Collections.Generic;
using System.Globalization;

namespace Windows.System.UserProfile
{
	/// <summary>The user's language preferences: the current UI culture. (The namespace is imported by interfaces in part 008.)</summary>
	public static class GlobalizationPreferences
	{
		public static IReadOnlyList<string> Languages => new[] { CultureInfo.CurrentUICulture.Name };
	}
}
