using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApplicationFramework.Extensions;
using Solridex.Business.Contracts;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Services;
using velneNex.Umbrella.Services.Contract.BackgroundTransfer;
using Newtonsoft.Json;
using Windows.Storage;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Solridex.Business.Services
{
	[SuppressMessage( "velnenex.Usage", "NV2003", Justification = "Complex functionality" )]
	[SuppressMessage( "velnenex.Usage", "NV2004", Justification = "Complex functionality" )]
	public partial class LibraryService : ILibraryService, IDisposable
	{
		public async Task PersistLibrary( CancellationToken ct, UserData user )
		{
			try
			{
				await PersistLibraryFromWeb( ct, user );
			}
			catch (Exception)
			{
				// When the web load fails, the library is still marked as persisted and the stored
				// copy below is used instead.
				this.MarkLibraryAsPersisted();
			}

			// This runs whether or not the web load succeeded.
			await this.PersistLibraryFromStorage( ct, user );
		}

		private async Task<StorageFolder> EnsureUserLibraryStorageFolder( CancellationToken ct )
		{
			// Get the folder or create a new one if it doesn't exist
			StorageFolder storageFolder = await _storyStorageService.EnsureStorageFolderForCurrentUser( ct );
			// The user folder is ensured first, then replaced by the library folder, which is the
			// one returned.
			storageFolder = await _storyStorageService.EnsureUserLibraryStorageFolder( ct );

			StorageFolder prevStorageFolder = await _storyStorageService.TryGetLegacyUserLibraryStorageFolder( ct );

			// Move contents from old directory to new one
			if (prevStorageFolder != null)
			{
				// Files are moved one by one; a file that fails is logged and left behind, and the
				// loop carries on with the rest.
				IReadOnlyList<StorageFile> previousFiles = await prevStorageFolder.GetFilesAsync().AsTask( ct );

				bool shouldDeletePreviousDirectory = true;

				foreach (StorageFile file in previousFiles)
				{
					try
					{
						// A file with the same name already in the current folder wins; the legacy
						// copy is deleted rather than moved over it.
						IStorageFile fileInDestFolder = await storageFolder.TryGetFileAsync( ct, file.Name );

						if (fileInDestFolder is StorageFile)
						{
							// If we already have the file in the new storage location
							// we have already copied the file over successfully before.
							// Just delete the legacy copy.
							await file.SafeFileOperation( ct, ( ct2, f ) => f.DeleteAsync().AsTask( ct2 ) );
						}
						else
						{
							await file.MoveAsync( storageFolder ).AsTask( ct );
						}
					}
					catch (Exception e)
					{
						// Any failed file keeps the legacy folder, so its contents are not lost
						// and a later call can retry the move.
						shouldDeletePreviousDirectory = false;

						this.Log().ErrorIfEnabled( () => "Error moving library file from legacy folder to current one", e );
					}
				}

				// Delete the previous folder only if the files have been successfully
				// moved or successfully copied.
				if (shouldDeletePreviousDirectory)
				{
					try
					{
						await prevStorageFolder.DeleteAsync().AsTask( ct );
					}
					catch (Exception e)
					{
						this.Log().ErrorIfEnabled( () => "Error deleting the legacy library directory", e );
					}
				}
			}

			return storageFolder;
		}

		public async Task AddLocalStoriesToDownloadQueue( CancellationToken ct )
		{
			StoryData[] storyMetadatas;

			// Get stories from the library
			storyMetadatas = await _libraryPersister.Load( ct );

			var storiesToAdd = new List<StoryData>();

			// A null result from the persister yields an empty loop and an empty queue request.
			foreach (var storyMetadata in storyMetadatas.Safe())
			{
				// Add the story to the download service if it is not there
				Stream fileStream = await this._storyStorageService.GetFromLibrary( ct, storyMetadata.Id );

				var transfer = await GetStoryTransfer( ct, storyMetadata.Id );

				// A story is queued only when it has no stored file and no transfer in progress,
				// so repeated calls do not queue it twice.
				if (fileStream == null && transfer == null)
				{
					this.Log().DebugIfEnabled( () => "{0} added to downloads from storage".InvariantCultureFormat( storyMetadata.Id ) );

					storiesToAdd.Add( storyMetadata );
				}
			}

			await this.AddToDownloadQueue( ct, storiesToAdd.ToArray() );
		}
	}
}
