/*
 * Stores story files under per-user folders in the app's local data folder, with one folder for
 * the library and one for reading. Most public methods get the current user from the
 * authentication service and build a relative path from the user Id and a folder name. They then
 * create that folder hierarchy before reading, writing, moving or deleting files. A static
 * memoized lookup finds an older folder named after the username.
 * EnsureStorageFolderForCurrentUser renames that folder to the user Id and then resets the memo.
 */
using ApplicationFramework.Extensions;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Business.Extensions;
using Windows.Storage;

namespace Solridex.Business.Services
{
    public class StoryStorageService : IStoryStorageService
    {
        private readonly IAuthenticationService _authenticationService;
        /// <summary>
        /// Current folder names go after the user Id, so the library lives at Id/LibraryData.
        /// </summary>
        private const string LibraryFolderName = "LibraryData";
        /// <summary>
        /// The legacy layout reverses the order and puts the username after this name.
        /// </summary>
        private const string LegacyLibraryFolderName = "Library";
        private const string ReadFolderName = "Reading";

        public StoryStorageService(IAuthenticationService authenticationService)
        {
            _authenticationService = authenticationService.Validation().NotNull("authenticationService");

            // The memo is static, so each new instance replaces it and drops any lookups cached by
            // earlier instances.
            ResetMemoizedTryGetLegacyUserStorageFolder();
        }

        private static void ResetMemoizedTryGetLegacyUserStorageFolder()
        {
            // The key is passed straight to TryGetStorageFolder as a path relative to LocalFolder,
            // so a username key looks up a top-level folder with that name.
            _memoizedTryGetLegacyUserStorageFolder = Funcs.CreateAsyncMemoized<string, StorageFolder>((_, username) => TryGetStorageFolder(_, username));
        }

        private static FuncAsync<string, StorageFolder> _memoizedTryGetLegacyUserStorageFolder;
        private static async Task<StorageFolder> ExecuteOrResetMemoizedTryGetLegacyUserStorageFolder(CancellationToken ct, string folderName)
        {
            try
            {
                return await _memoizedTryGetLegacyUserStorageFolder(ct, folderName);
            }
            catch
            {
                // After a failure, a fresh memo replaces the one that held the failed call, so the
                // next call runs the lookup again instead of reusing that result.
                ResetMemoizedTryGetLegacyUserStorageFolder();

                throw;
            }
        }

        private async Task<StorageFolder> EnsureStorageFolder(CancellationToken ct, string folderPath, bool clearExistingContent = false)
        {
            // Clearing passes ReplaceExisting to the hierarchy helper; normal use opens an
            // existing folder and keeps its files.
            var collisionOption = clearExistingContent
                ? CreationCollisionOption.ReplaceExisting
                : CreationCollisionOption.OpenIfExists;

            return await ApplicationData.Current.LocalFolder.EnsureFolderHierarchy(ct, folderPath, collisionOption);
        }

        private static async Task<StorageFolder> TryGetStorageFolder(CancellationToken ct, string folderPath)
        {
            return await ApplicationData.Current.LocalFolder.TryGetFolderAsync(ct, folderPath);
        }

        public async Task AddToLibrary(CancellationToken ct, string fileName, Stream file)
        {
            StorageFolder folder = await EnsureUserLibraryStorageFolder(ct);
            // Any file of the same name is replaced. The caller's stream is copied from its
            // current position and is not disposed here.
            StorageFile storageFile = await folder.CreateFileAsync(fileName, CreationCollisionOption.ReplaceExisting).AsTask(ct);

            using (Stream result = await storageFile.OpenStreamForWriteAsync())
            {
                await file.CopyToAsync(result);
            }
        }

        public async Task AddToRead(CancellationToken ct, string fileName, Stream file)
        {
            StorageFolder folder = await EnsureUserReadStorageFolder(ct);
            StorageFile storageFile = await folder.CreateFileAsync(fileName, CreationCollisionOption.ReplaceExisting).AsTask(ct);

            using (Stream result = await storageFile.OpenStreamForWriteAsync())
            {
                await file.CopyToAsync(result);
            }
        }

        public async Task<Stream> GetFromLibrary(CancellationToken ct, string fileName)
        {
            StorageFolder folder = await EnsureUserLibraryStorageFolder(ct);
            IStorageFile file = await folder.TryGetFileAsync(ct, fileName);

            // A missing file gives null, and the caller owns the returned stream.
            if (file is StorageFile)
            {
                return await ((StorageFile)file).OpenStreamForReadAsync();
            }

            return null;
        }

        public async Task<StorageFolder> ClearLibrary(CancellationToken ct)
        {
            var folderPath = await GetFolderPathForCurrentUser(ct: ct, targetFolder: StoryStorageFolder.Library);

            // Uses the same path as EnsureUserLibraryStorageFolder, but with the replace option.
            return await EnsureStorageFolder(ct, folderPath, clearExistingContent: true);
        }

        public async Task RemoveFromLibrary(CancellationToken ct, string fileName)
        {
            StorageFolder folder = await EnsureUserLibraryStorageFolder(ct);
            IStorageFile file = await folder.TryGetFileAsync(ct, fileName);

            if (file is StorageFile)
            {
                await ((StorageFile)file).SafeFileOperation(ct, (ct2, f) => f.DeleteAsync().AsTask(ct2));
            }
        }

        public async Task UpdateLibraryFileContent(CancellationToken ct, string fileName, Stream file)
        {
            StorageFolder folder = await EnsureUserLibraryStorageFolder(ct);
            IStorageFile storageFile = await folder.TryGetFileAsync(ct, fileName);

            // Unlike AddToLibrary, this does nothing when the file does not already exist.
            if (storageFile is StorageFile)
            {
                using (Stream result = await storageFile.OpenStreamForWriteAsync())
                {
                    // Truncation stops stale bytes from surviving. Without it, writing 40 bytes
                    // over a 100-byte file would leave the old bytes 40 to 99 at the end.
                    result.SetLength(0);
                    await file.CopyToAsync(result);
                }
            }
        }

        public async Task MoveReadToLibrary(CancellationToken ct, string fileName)
        {
            StorageFolder readFolder = await EnsureUserReadStorageFolder(ct);
            IStorageFile readFile = await readFolder.TryGetFileAsync(ct, fileName);
            StorageFile storageFile = readFile as StorageFile;

            StorageFolder libraryFolder = await EnsureUserLibraryStorageFolder(ct);
            IStorageFile libraryFile = await libraryFolder.TryGetFileAsync(ct, fileName);
            StorageFile storageLibraryFile = libraryFile as StorageFile;

            // Runs only when the file is in both folders. The read copy then replaces the library
            // copy and leaves the read folder. If either copy is missing, nothing happens.
            if (storageLibraryFile != null && storageFile != null)
            {
                await storageFile.MoveAndReplaceAsync(storageLibraryFile).AsTask(ct);
            }
        }

        public async Task<StorageFolder> EnsureUserLibraryStorageFolder(CancellationToken ct)
        {
            var folderPath = await GetFolderPathForCurrentUser(ct: ct, targetFolder: StoryStorageFolder.Library);

            return await EnsureStorageFolder(ct, folderPath);
        }

        public async Task<StorageFolder> EnsureUserReadStorageFolder(CancellationToken ct)
        {
            var folderPath = await GetFolderPathForCurrentUser(ct: ct, targetFolder: StoryStorageFolder.Read);

            return await EnsureStorageFolder(ct, folderPath);
        }

        public async Task<StorageFolder> EnsureStorageFolderForCurrentUser(CancellationToken ct)
        {
            var user = await _authenticationService.GetCurrentUser(ct);
            var folderPath = user.Id;
            // Looks for a top-level folder named after the username, which is the pre-Id layout.
            var previousUserFolder = await ExecuteOrResetMemoizedTryGetLegacyUserStorageFolder(ct, user.Username);

            if (previousUserFolder != null)
            {
                // Renaming gives the old data the Id-based name that EnsureStorageFolder opens
                // below.
                await previousUserFolder.RenameAsync(folderPath).AsTask(ct);

                // Resets the memo so it cannot return the folder it found under its old name.
                ResetMemoizedTryGetLegacyUserStorageFolder();
            }

            return await EnsureStorageFolder(ct, folderPath);
        }

        public async Task<StorageFolder> TryGetLegacyUserLibraryStorageFolder(CancellationToken ct)
        {
            var folderPath = await GetFolderPathForCurrentUser(ct: ct, targetFolder: StoryStorageFolder.Library, useLegacyFolderPath: true);

            return await TryGetStorageFolder(ct, folderPath);
        }

        private async Task<string> GetFolderPathForCurrentUser(
            CancellationToken ct,
            StoryStorageFolder targetFolder,
            bool useLegacyFolderPath = false)
        {
            var user = await _authenticationService.GetCurrentUser(ct);
            var folderName = GetFolderName(targetFolder, useLegacyFolderPath);

            // Example: with Id "42" and username "ann", the legacy path is Library/ann and the
            // normal path is 42/LibraryData.
            return useLegacyFolderPath
                ? Path.Combine(folderName, user.Username)
                : Path.Combine(user.Id, folderName);
        }

        private string GetFolderName(
            StoryStorageFolder targetFolder,
            bool useLegacyName = false)
        {
            switch (targetFolder)
            {
                // Library is the only folder kind with a legacy name. For Read, useLegacyName is
                // ignored.
                case StoryStorageFolder.Library:
                    if (useLegacyName)
                    {
                        return LegacyLibraryFolderName;
                    }

                    return LibraryFolderName;

                case StoryStorageFolder.Read:
                    return ReadFolderName;

                default:
                    throw new NotSupportedException(StringExtensions.InvariantCultureFormat("Unhandled folder type ({0})", "targetFolder"));
            }
        }
    }
}
