using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Windows.Storage;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Patterns;
using velneNex.Umbrella.Presentation;
using velneNex.Umbrella.Services.BackgroundTransfer;
using velneNex.Umbrella.Services.Contract.BackgroundTransfer;
using velneNex.Umbrella.Utilities.Core;
using Solridex.Business.Contracts;
using Solridex.Business.Extensions;
using Solridex.Business.Persistence;

namespace Solridex.Business.Services
{
    [SuppressMessage("velnenex.Usage", "NV2003", Justification = "Complex functionality")]
    [SuppressMessage("velnenex.Usage", "NV2004", Justification = "Complex functionality")]
    public partial class LibraryService : ILibraryService, IDisposable
    {
        public async Task ApplyChanges(LibraryChangesData changes, ChangeTransaction transaction, CancellationToken ct)
        {
            // Operation is compared upper-cased, so "remove" and "Remove" both match. Changes with
            // a null Operation are skipped, and a null Changes list gives no removes.
            var removes = changes.Changes.Safe()
                .Where(c => c.Operation?.ToUpperInvariant() == RemoveOperation)
                .Select(c => c.Id)
                .ToArray();

            // Removes run before adds. A story both removed and added in one batch is therefore
            // re-saved and queued again.
            if (removes.Any())
            {
                // Update database
                await _libraryPersister.RemoveFromPersistedStore(ct, transaction, removes);

                await DeleteStoryFromLocalStorage(ct, removes);
            }

            var adds = changes.Changes.Safe()
                .Where(c => c.Operation?.ToUpperInvariant() == AddOperation)
                .Select(c => c.Id)
                .ToArray();

            if (adds.Any())
            {
                // Only ids missing from the local store are fetched. An added id that is already
                // stored is neither fetched nor queued for download again.
                var existingStories = await _libraryPersister.Load(ct);

                // Make sure that story exists in stories table
                var storiesToFetch = adds.Except(existingStories.Select(s => s.Id)).ToArray();
                if (storiesToFetch.Any())
                {
                    var stories = await _repoProvider.GetAllStoriesByIds(ct, storiesToFetch);
                    await _libraryPersister.AddToPersistedStore(ct, transaction, stories.Stories);

                    await AddToDownloadQueue(ct, stories.Stories);
                }
            }
        }

        public async Task AddToDownloadQueue(CancellationToken ct, params StoryData[] stories)
        {
            if (stories.Safe().Empty())
            {
                return;
            }

            try
            {
                // Null entries are dropped by Trim and deleted stories are filtered out. If every
                // story is filtered out, the later steps receive empty arrays.
                var containers = (await GetStoryContainersToDownload(ct, stories.Trim().Where(story => !story.IsDeleted).ToArray()));

                var fullStories = (await GetStoriesToDownload(ct, containers));

                await CreateTransfers(ct, fullStories);
            }
            catch (UnavailableResourceException)
            {
                if (this.Log().IsErrorEnabled)
                {
                    this.Log()
                        .Error("Unable to retrieve all stories by Id while adding stories to download queue");
                }
            }
        }

#if LEGACY_LIBRARY_VARIANT // LibraryService.Operations.cs builds GetStoryContainersToDownload (the library pages up to the newest change); this one fetches each story web address as a list of stories
        private async Task<StoriesData[]> GetStoryContainersToDownload(CancellationToken ct, params StoryData[] stories)
        {
            // Each story gets one deferred task, and ToArrayAsync runs at most _maxConcurrentTasks
            // of them at a time rather than starting every request at once.
            var storyTasks = stories.Trim().Select(s => (Func<CancellationToken, Task<StoriesData>>)(ct2 => ct2
                .Using(t => _repoProvider.GetAllStoriesByUrl(t, s.Url.Text, null))))
                .ToArray();

            var storyResults = await storyTasks.ToArrayAsync(_maxConcurrentTasks, ct).ConfigureAwait(continueOnCapturedContext: false);

            return storyResults;
        }
#endif

#if LEGACY_LIBRARY_VARIANT // LibraryService.Operations.cs builds GetStoriesToDownload, which follows every next page; this one reads a Paging member that story lists do not have
        public async Task<StoryData[]> GetStoriesToDownload(CancellationToken ct, params StoriesData[] stories)
        {
            // A container with no next page is passed through unchanged. Otherwise the page at
            // NextUrl is fetched and its stories follow the container's own.
            var downloadTasks = stories.Trim()
                .Select(c => (Func<CancellationToken, Task<StoriesData[]>>)(async t => c.Paging.NextUrl == null
                    ? new[] { c }
                    : new[] { c, await _repoProvider.GetAllStoriesByUrl(t, c.Paging.NextUrl, null) }))
                .ToArray();

            var containers = await downloadTasks.ToArrayAsync(_maxConcurrentTasks, ct);
            var stories2 = containers.SelectMany(c => c.SelectMany(c2 => c2.Stories)).ToArray();

            return stories2;
        }
#endif

        private async Task CreateTransfers(CancellationToken ct, StoryData[] storiesToDownload)
        {
            // OpenIfExists lets repeated calls reuse the same folder instead of failing once it
            // exists.
            var storageFolder =
                await ApplicationData.Current.LocalFolder.CreateFolderAsync("LibraryStories", CreationCollisionOption.OpenIfExists);

            foreach (var story in storiesToDownload)
            {
                // Text and cover become separate transfers tagged with the same StoryId.
                // TransferType tells them apart when a download completes.
                await _transferService.CreateTransferItemAsync(
                    builder => builder.SourceUri(story.StoryTextUrl.Text)
                        .DestinationUri(Path.Combine(storageFolder.Path, story.Id))
                        .Method("GET")
                        .AddExtraData("StoryId", story.Id)
                        .AddExtraData("TransferType", "StoryFile"), ct);

                await _transferService.CreateTransferItemAsync(
                    builder => builder.SourceUri(story.Cover)
                        .DestinationUri(Path.Combine(storageFolder.Path, LibraryCoverFormat.InvariantCultureFormat(story.Id)))
                        .Method("GET")
                        .AddExtraData("StoryId", story.Id)
                        .AddExtraData("TransferType", "StoryCover"), ct);
            }
        }

        public async Task<StoriesData[]> GetAllStoriesForChanges(CancellationToken ct, params StoryData[] stories)
        {
            var containers = await stories.Trim()
                .Select(
                    story => (Func<CancellationToken, Task<StoriesData>>)(ct2 => ct2.Using(t => _repoProvider.GetAllStoriesByUrl(t, story.Url, "")))
                )
                .ToArrayAsync(_maxConcurrentTasks, ct).ConfigureAwait(continueOnCapturedContext: false);

            return containers;
        }

        public async Task<StoriesData> GetStoriesByUrl(CancellationToken ct, string url)
        {
            return await _repoProvider.GetAllStoriesByUrl(ct, url, "");
        }

        public async Task<StoriesData[]> GetFullDataForStoryChanges(CancellationToken ct, params StoryData[] stories)
        {
            // Ids are sent in groups of at most 100. For example, 250 ids give three requests of
            // 100, 100 and 50, and each request asks for only the id, text URL and cover fields.
            const int batchSize = 100;
            var containers = await stories.Trim().Select(s => s.Id)
                .GroupBy(batchSize)
                .Select(storyIds => (Func<CancellationToken, Task<StoriesData>>)(ct2 => _repoProvider
                    .GetAllStoriesByIds(ct2, storyIds.ToArray(), null, batchSize, null, "stories(id,story_text_url,cover)")))
                .ToArrayAsync(_maxConcurrentTasks, ct);

            return containers;
        }

        // When GetAllUpdatesSince is used, it can return more than one story with the same id
        // This returns a list of the most recently updated version of each story
        private StoryData[] CleanUpStoryResults(IEnumerable<StoryData> stories)
        {
            // Ties on Started keep whichever story comes first in its group. Empty input gives an
            // empty array.
            return stories.GroupBy(s => s.Id).Select(group => group.OrderByDescending(story => story.Started).First()).ToArray();
        }
    }
}
