using Newtonsoft.Json;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation;
using velneNex.Umbrella.Services.Contract;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Business.Extensions;
using System;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Windows.Storage;
using System.Diagnostics.CodeAnalysis;

namespace Solridex.Business.Services
{
    public partial class LibraryService : ILibraryService, IDisposable
    {
        public async Task<StoryData[]> Load(CancellationToken ct2)
        {
            var sortBy = await _librarySortService.GetLibrarySortCategory(ct2);

            // The persister returns stories unordered with respect to the user's choice; the sort
            // category is read first so the result always comes back in that order.
            var stories = await _libraryPersister.Load(ct2);

            stories = SortStoryData(stories, sortBy);

            return stories;
        }

        public async Task<bool> GetIsLibraryPersisted(CancellationToken ct)
        {
            return await _isLibraryPersisted.FirstAsync(ct);
        }

        public async Task<string> GetLastReadBook(CancellationToken ct)
        {
            // An unset value comes back as an empty string rather than null.
            return await _settingsService.GetValue<string>("LastReadBook", ()=> "").FirstAsync(ct);
        }

        public async Task SetLastReadBook(string bookId, CancellationToken ct)
        {
            await _settingsService.SetValue("LastReadBook", bookId).ToTask(ct);
        }

        public async Task AddToLibrary(StoryData[] stories, bool moveToLibrary, CancellationToken ct)
        {
            var currentUser = await _authenticationService.GetAndObserveCurrentUser().FirstAsync(ct);

            // Safe() lets a null array act as empty; with no ids nothing is sent to the server or
            // raised.
            var storyIds = stories.Safe().Select(s => s.Id).ToArray();

            if (storyIds.Any())
            {
                // The archive is notified even when moveToLibrary is false, so the stories leave
                // the archive either way.
                var response = await _repoProvider.DeleteStoriesFromArchive(ct, currentUser.Username, moveToLibrary, storyIds);

                // Raised before checking the response, so archive observers refresh even when the
                // delete call failed.
                _archiveChanged.OnNext();

                // Stories are stored and queued for download only when the server accepted the
                // move and the caller asked for it.
                if (response.IsSuccess && moveToLibrary)
                {
                    await _libraryPersister.AddToPersistedStore(ct, transaction: null, addedStories: stories);

                    ScheduleAddToDownload(stories);
                }
            }
        }

        public async Task ResetLastSync(CancellationToken ct)
        {
            // Zero makes the next sync start from the beginning.
            await _settingsService.SetValue(LastSyncSettingsKey, 0L).ToTask(ct);
        }

#if LEGACY_LIBRARY_VARIANT // not called; written for another story model (PartsList[0].Rendering.Text.ComputedValue) and another transfer builder (Identifier, URIToDownload, Folder, FileName); CreateTransfers (LibraryService.Downloads.cs) queues the downloads
        private async Task DownloadStories(StoryData[] storiesToDownload, CancellationToken ct)
        {
            var storage = await _storyStorageService.EnsureUserLibraryStorageFolder(ct);

            foreach( var story in storiesToDownload )
            {
                // Assumes every story has at least one part; an empty PartsList throws here and
                // stops the remaining downloads.
                await _transferService.Create(ct, syncTaskBuilder => syncTaskBuilder.Identifier(story.Id).URIToDownload(new Uri(
                story.PartsList[0].Rendering.Text.ComputedValue))
                .Folder(storage.Name)
                .FileName("Page 0")
                );

                await _transferService.Create(ct, syncTaskBuilder => syncTaskBuilder.Identifier(story.Id).URIToDownload(new Uri(story.Cover))
                .Folder(storage.Name)
                .FileName("Cover")
                );
            }
        }
#endif
    }
}
