using System;
using System.IO;
using System.Linq;

namespace velneNex.Umbrella.Services.Pickers
{
    public static class FileTypeExtensions
    {
        public static bool IsOfType(this FileType type, string filename)
        {
            // Compares ignoring case. A name without an extension yields an empty string. ".*" (All)
            // matches every name.
            return type.Extensions.Contains(".*") || type.Extensions.Contains(Path.GetExtension(filename), StringComparer.OrdinalIgnoreCase);
        }
    }
}
