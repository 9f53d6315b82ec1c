#region Using Directives

using System;
using System.IO;
using System.Linq;

#endregion

namespace velneNex.Umbrella.WinRT.Utilities.Services.Pickers
{
	/// <summary>
	/// Extension checks compare the file name's extension ordinally and ignore case.
	/// </summary>
	public static class FileTypeExtensions
	{
		public static bool IsOfType(this FileType type, string filename)
		{
			// "photo.JPG" matches Images. A name with no extension yields an empty string and does
			// not match, save against ".*" (All), which matches every name.
			return type.Extensions.Contains(".*") || type.Extensions.Contains(Path.GetExtension(filename), StringComparer.OrdinalIgnoreCase);
		}
	}
}
