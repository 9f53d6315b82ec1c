using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using Windows.Storage;

namespace ApplicationFramework.Extensions
{
    /// <summary>
    /// Extension helpers that open or build sub-folder paths under a given storage folder.
    /// </summary>
    public static class StorageFolderExtensions
    {
        /// <summary>
        /// Tries to get the sub-folder from a base folder, otherwise returns null
        /// </summary>
        public static async Task<StorageFolder> TryGetFolderAsync(this StorageFolder rootFolder, CancellationToken ct, string subFolderName)
        {
            // Any failure, including cancellation through ct, is logged at info level and turned
            // into a null result, so callers must check for null.
            try
            {
                return await rootFolder.GetFolderAsync(subFolderName).AsTask(ct);
            }
            catch (Exception e)
            {
                rootFolder.Log().InfoIfEnabled(() => "Failed to open folder {0}".InvariantCultureFormat(subFolderName), e);
                return null;
            }
        }

        /// <summary>
        /// Ensure a folder hierarchy exists from a folder
        /// </summary>
        /// <param name="folder">Folder to start from</param>
        /// <param name="ct">The cancellation token to use</param>
        /// <param name="folderPath">The path of the folder hierarchy to create (can be "/" or "\" delimited)</param>
        /// <param name="collisionOption">The option to use when creating sub-sub-folders (Default: OpenIfExists)</param>
        /// <returns>The created or opened folder</returns>
        [SuppressMessage("velnenex.Usage", "NV1001")]
        public static async Task<StorageFolder> EnsureFolderHierarchy(this StorageFolder folder, CancellationToken ct, string folderPath, CreationCollisionOption collisionOption = CreationCollisionOption.OpenIfExists)
        {
            // Both separators are accepted and empty segments are dropped, so "a//b\" yields the
            // segments "a" and "b".
            var splitFolders = folderPath.Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries);
            var lastFolder = splitFolders.LastOrDefault();

            // If at the last folder, create it with the collision option, otherwise, everything is OpenIfExists
            if (lastFolder == null)
            {
                // Thrown when the path has no segment at all, such as "", "/" or "\\".
                throw new ArgumentOutOfRangeException(nameof(folderPath), folderPath, "Path cannot be null or empty and must contain at least one member");
            }

            // Ensure only the middle folders exist (the last one will be taken out)
            var foldersToOpen = splitFolders.Take(splitFolders.Length - 1);

            // Start at the current folder and iterate through the hierarchy
            var currentFolder = folder;
            // Intermediate folders always use OpenIfExists, so existing parents are reused
            // whatever collisionOption is.
            foreach (var subFolder in foldersToOpen)
            {
                currentFolder = await currentFolder.CreateFolderAsync(subFolder, CreationCollisionOption.OpenIfExists).AsTask(ct);
            }

            // Last folder is created with the requested behavior
            currentFolder = await currentFolder.CreateFolderAsync(lastFolder, collisionOption).AsTask(ct);

            // Returns the deepest folder, the one created with collisionOption.
            return currentFolder;
        }
    }
}
