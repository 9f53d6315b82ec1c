// Part of the stand-in for the Windows Runtime.
using System.Collections.Generic;
using System.Globalization;

namespace Windows.Globalization
{
	/// <summary>The app's languages: the current UI culture unless overridden. (The namespace is imported by LibraryService.)</summary>
	public static class ApplicationLanguages
	{
		public static string PrimaryLanguageOverride { get; set; } = string.Empty;

		public static IReadOnlyList<string> Languages
			=> new[] { string.IsNullOrEmpty(PrimaryLanguageOverride) ? CultureInfo.CurrentUICulture.Name : PrimaryLanguageOverride };
	}
}
