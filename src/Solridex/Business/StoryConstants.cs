namespace Solridex.Business
{
    /// <summary>
    /// Names of the library's files and folders on the device.
    /// </summary>
    public static class StoryConstants
    {
        /// <summary>
        /// The library folder that earlier versions kept at the root of local storage (library
        /// files and one zip file per story, named by story id); it moves under the user's folder,
        /// where the storage service keeps a user's library under the same name.
        /// </summary>
        public const string LibraryFolderName = "LibraryData";

        /// <summary>
        /// The folder of the reading positions kept by earlier versions.
        /// </summary>
        public const string ReadingPositionFolderName = "ReadingPositions";

        /// <summary>
        /// The extension of a downloaded story.
        /// </summary>
        public const string StoryFileExtension = ".zip";

        /// <summary>
        /// The extension of the library files (JSON arrays of stories).
        /// </summary>
        public const string LibraryFileExtension = ".json";

        /// <summary>
        /// The name of the n-th library file.
        /// </summary>
        public const string LibraryFileFormat = "library{0}" + LibraryFileExtension;

        /// <summary>
        /// The start of the name of a story cover kept beside the library.
        /// </summary>
        public const string LibraryCoverPrefix = "library_";
    }
}
