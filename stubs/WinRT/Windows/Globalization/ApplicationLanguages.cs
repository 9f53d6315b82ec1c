// Part of the stand-in for the Windows Runtime.
namespace Windows.Globalization
{
	/// <summary>The app's languages. Only its namespace is used: LibraryService imports it.</summary>
	public static class ApplicationLanguages
	{
	}
}
