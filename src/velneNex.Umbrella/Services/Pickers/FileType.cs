/*
 * Named group of file extensions passed to the save picker as allowed types. Four shared presets
 * are built once in the static constructor.
 */
using System.Collections.Generic;

namespace velneNex.Umbrella.Services.Pickers
{
    public class FileType
    {
        public static FileType Images { get; private set; }
        public static FileType Music { get; private set; }
        public static FileType Video { get; private set; }
        public static FileType All { get; private set; }

        static FileType()
        {
            Images = new FileType("Image", new[] { ".jpg", ".jpeg", ".png", ".bmp", ".tif", ".gif" });
            Music = new FileType("Music", new[] { ".mp3", ".wma", ".aac" });
            Video = new FileType("Video", new[] { ".avi", ".mp4", ".wmv" });
            // ".*" acts as a wildcard that IsOfType treats as matching every file name.
            All = new FileType("All", new[] { ".*" });
        }

        public string Name { get; set; }
        public IList<string> Extensions { get; set; }

        public FileType(string name, params string[] extensions)
        {
            Name = name;
            Extensions = extensions;
        }

        /// <summary>
        /// Starts with an empty list, which matches no file until extensions are added.
        /// </summary>
        public FileType()
        {
            Extensions = new List<string>();
        }
    }
}
