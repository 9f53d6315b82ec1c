/*
 * Describes a file type as a display name plus a list of dot-prefixed extensions. It also provides
 * shared ready-made instances for images, music, video and any file, built once in the static
 * constructor.
 */
#region Using Directives

using System.Collections.Generic;

#endregion

namespace velneNex.Umbrella.WinRT.Utilities.Services.Pickers
{
	public class FileType
	{
		public string Name { get; set; }

		public IList<string> Extensions { get; set; }

		public static FileType Images { get; private set; }

		public static FileType Music { get; private set; }

		public static FileType Video { get; private set; }

		public static FileType All { get; private set; }

        static FileType()
        {
            Images = new FileType("Image", ".jpg", ".jpeg", ".png", ".bmp", ".tif", ".gif");
            Music = new FileType("Music", ".mp3", ".wma", ".aac");
            Video = new FileType("Video", ".avi", ".mp4", ".wmv");
            // ".*" stands for any extension: IsOfType matches every file name against it.
            All = new FileType("All", ".*");
        }

		public FileType(string name, params string[] extensions)
		{
			Name = name;
			// The params array is stored as is, so this list has a fixed size and Add throws
			// NotSupportedException. The parameterless constructor instead gives a growable list
			// and a null Name.
			Extensions = extensions;
		}

		public FileType()
		{
			Extensions = new List<string>();
		}
	}
}
