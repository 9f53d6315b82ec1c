/*
 * Contract for story files in per-user storage folders: a library folder and a read folder. Files
 * can be added to either folder, updated, removed, moved from read to library, or cleared. The
 * Ensure calls return the StorageFolder for the current user, and a separate call looks up a
 * legacy library folder.
 */
using System.Threading;
using System.Threading.Tasks;
using Windows.Storage;

namespace Solridex.Business.Contracts {
    /// <remarks/>
    public interface IStoryStorageService {
        /// <summary>
        /// Looked up by story id, while the write calls take a file name.
        /// </summary>
        Task<System.IO.Stream> GetFromLibrary(CancellationToken ct, string storyId);
        Task UpdateLibraryFileContent(CancellationToken ct, string fileName, System.IO.Stream file);
        Task AddToLibrary(CancellationToken ct, string fileName, System.IO.Stream file);
        Task RemoveFromLibrary(CancellationToken ct, string fileName);
        /// <summary>
        /// Returns a StorageFolder after clearing.
        /// </summary>
        Task<StorageFolder> ClearLibrary(CancellationToken ct);
        Task AddToRead(CancellationToken ct, string fileName, System.IO.Stream file);
        Task MoveReadToLibrary(CancellationToken ct, string fileName);
        Task<StorageFolder> EnsureUserLibraryStorageFolder(CancellationToken ct);
        Task<StorageFolder> EnsureUserReadStorageFolder(CancellationToken ct);
        Task<StorageFolder> EnsureStorageFolderForCurrentUser(CancellationToken ct);
        /// <summary>
        /// Named Try, so the lookup may find no legacy folder.
        /// </summary>
        Task<StorageFolder> TryGetLegacyUserLibraryStorageFolder(CancellationToken ct);
    }
}
