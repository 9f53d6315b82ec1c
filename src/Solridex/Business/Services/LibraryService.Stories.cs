using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using ApplicationFramework.Extensions;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Services.BackgroundTransfer;
using velneNex.Umbrella.Services.Contract.BackgroundTransfer;
using Solridex.Business.Contracts;
using Solridex.Business.Extensions;
using Windows.Storage;

namespace Solridex.Business.Services
{
    public partial class LibraryService : ILibraryService, IDisposable
    {
        public async Task Initialize(CancellationToken ct, UserData user)
        {
            // The library is marked unpersisted first, so GetStory returns null and GetStories
            // waits until initialization finishes.
            _isLibraryPersisted.OnNext(false);

            if (user == null)
            {
                // With no signed-in reader, pending transfers are stopped before the local library
                // is cleared.
                CancelBackgroundOperations();
                await ClearLibrary(ct);
                MarkLibraryAsPersisted();
            }
            else
            {
                await PerformLegacyStorageAdjustments(ct);

                _libraryPersister = GetLibraryPersister();
                // The persister is disposed along with the service's other subscriptions.
                _libraryPersister.DisposeWith(_subscriptions);

                await UpdateLibraryFromWeb(ct, user);
            }
        }

        public async Task<StoryData> GetStory(CancellationToken ct, string storyId)
        {
            if (await GetIsLibraryPersisted(ct))
            {
                var stories = await _libraryPersister.Load(ct);
                return stories?.FirstOrDefault(story => story.Id == storyId);
            }
            else
            {
                return null;
            }
        }

        public async Task<Stream> GetPartContent(CancellationToken ct, string storyId, string partId)
        {
            try
            {
                var transfer = await GetStoryTransfer(ct, storyId);

                if (transfer?.DestinationUri.HasValue() ?? false)
                {
                    this.Log().DebugIfEnabled(() => "Getting part content from {0}".InvariantCultureFormat(transfer.DestinationUri));

                    try
                    {
                        var file = await StorageFile.GetFileFromPathAsync(transfer.DestinationUri).AsTask(ct);

                        var stream = (await file.OpenReadAsync().AsTask(ct)).AsStreamForRead();
                        if (stream != null && stream.Length > 0)
                        {
                            var archive = new ZipArchive(stream);

                            var entry = archive.GetEntry(partId);

                            // The entry name must match partId exactly; a missing entry yields
                            // null.
                            return entry?.Open();
                        }
                    }
                    catch (Exception)
                    {
                        // A file that cannot be opened or read as an archive is treated as a bad
                        // download, and the story is queued again before the exception is rethrown
                        // to the outer handler.
                        var story = await GetStory(ct, storyId);
                        await AddToDownloadQueue(ct, new[] { story });
                        throw;
                    }
                }
            }
            catch (Exception e)
            {
                this.Log().ErrorIfEnabled(() => "Failed to get part content for story {0} and part {1}.".InvariantCultureFormat(storyId, partId), e);
            }

            // Callers get null for a missing transfer, an empty file, a missing entry or any
            // failure, never an exception.
            return null;
        }

        private async Task UpdateLibraryFromWeb(CancellationToken ct)
        {
            var user = await _authenticationService.GetCurrentUser(ct);

            await UpdateLibraryFromWeb(ct, user);
            _libraryPersister.StoriesChanged();
        }

        private async Task<IBackgroundTransferItem> GetStoryTransfer(CancellationToken ct, string storyId)
        {
            var queue = await _transferService.GetQueue(ct, item => item.ExtraData?["StoryId"] == storyId && item.ExtraData?["TransferType"] == "StoryFile");

            var transfers = queue.OrderByDescending(transfer => transfer.EnqueueDate).ToArray();

            // Only the most recently enqueued transfer is kept; older duplicates for the same
            // story are cancelled and cleaned up in parallel before the newest is returned.
            await System.Threading.Tasks.Task.WhenAll(transfers.Skip(1).Select(transfer => transfer.CancelAndCleanUp(ct)));

            return transfers.FirstOrDefault();
        }

#if LEGACY_LIBRARY_VARIANT // LibraryService.cs builds GetStories, the public member of ILibraryService (sorted by the chosen sort); this private one cannot implement the interface
        private async Task<StoryData[]> GetStories(CancellationToken ct)
        {
            // Waits for the first time the library is persisted, then loads once; cancelling ct
            // abandons the wait.
            return 
                await _isLibraryPersisted
                    .WhereTrue()
                    .Take(1)
                    .SelectManyDisposePrevious(async (_, innerCt) => await _libraryPersister.Load(innerCt))
                    .FirstAsync(ct);
        }
#endif
    }
}
