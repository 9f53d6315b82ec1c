/*
 * Archive operations for the library service. Reads sort the current user's archived stories by
 * their library sort category. Adding or removing stories updates the repository and clears the
 * stories from the persisted store right away. It then queues background work that cancels their
 * story-file transfers before deleting their local files.
 */
using ApplicationFramework.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Services;
using velneNex.Umbrella.Services.BackgroundTransfer;
using velneNex.Umbrella.Services.Contract.BackgroundTransfer;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Reactive.Threading;
using System.Threading.Tasks;
using System.Threading;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Business.Extensions;
using Windows.Storage;

namespace Solridex.Business.Services
{
	public partial class LibraryService
	: ILibraryService, IDisposable
	{
		public async Task<StoryData[]> GetArchive(CancellationToken ct, int? offset, int? limit)
		{
			var user = await _authenticationService.GetAndObserveCurrentUser().FirstAsync(ct);
			var sortCategory = await _librarySortService.GetLibrarySortCategory(ct);

			var response = await _repoProvider.GetStoriesInArchive(ct, user.Username, offset, limit);

			// If the repository returns null, the null-conditional passes null on to
			// SortStoryData.
			return SortStoryData(response?.StoriesInArchive, sortCategory);
		}

		public async Task AddStoriesToArchive(CancellationToken ct, StoryData[] stories)
		{
			var user = await _authenticationService.GetAndObserveCurrentUser().FirstAsync(ct);

			var storiesId = stories.Select(s => s.Id).ToArray();

			await _repoProvider.AddStoriesToArchive(ct, user.Username, storiesId);

			await ScheduleRemoveFromStorage(ct, storiesId);

			// Only adding fires the archive-changed signal; it fires once the repository and
			// persisted-store steps finish, not after the background cleanup.
			_archiveChanged.OnNext();
		}

		public async Task RemoveStoriesFromArchive(CancellationToken ct, StoryData[] stories)
		{
			var user = await _authenticationService.GetAndObserveCurrentUser().FirstAsync(ct);

			var storiesId = stories.Select(s => s.Id).ToArray();

			await _repoProvider.RemoveStoriesFromLibrary(ct, user.Username, storiesId);

			await ScheduleRemoveFromStorage(ct, storiesId);
		}

		private async Task ScheduleRemoveFromStorage(CancellationToken ct, string[] storiesId)
		{
			await _libraryPersister.RemoveFromPersistedStore(ct, null, storiesId);

			// The scheduled work is not awaited and is registered in _backgroundDisposable.
			// Transfers are cancelled before local deletion, so matching queued downloads are
			// stopped first.
			_backgroundDisposable.Add(_backgroundScheduler.ScheduleTask(async (ct2, scheduler) =>
			{
				await CancelArchivedTranfers(ct2, storiesId);

				await DeleteStoryFromLocalStorage(ct2, storiesId);
			}));
		}

		private async Task CancelArchivedTranfers(CancellationToken ct, string[] storiesId)
		{
			// A hash set gives constant-time lookups in the predicate and collapses duplicate ids.
			var storiesIdSet = new HashSet<string>(storiesId);

			// A transfer matches only if it is a story-file transfer with a non-empty StoryId in
			// the set. If ExtraData is null, the first comparison is false and evaluation stops
			// there.
			Func<IBackgroundTransferItem, bool> matchingStoryIds = (item) =>
				item.ExtraData?["TransferType"] == "StoryFile" &&
				item.ExtraData?["StoryId"].HasValue() == true &&
				storiesIdSet.Contains(item.ExtraData?["StoryId"]);

			var transfers = await _transferService.GetQueue(ct, matchingStoryIds);

			// Matching transfers are cancelled concurrently, and WhenAll faults if any
			// cancellation fails.
			await Task.WhenAll(transfers.Select(transfer => transfer.CancelAndCleanUp(ct)));
		}

		public async Task<string> GetCoverForStory(CancellationToken ct, StoryData story)
		{
			var storageFolder = await _storyStorageService.EnsureUserLibraryStorageFolder(ct);

			// This only builds a path inside the user's library folder; the file's existence is
			// not checked.
			return Path.Combine(storageFolder.Path, LibraryCoverFormat.InvariantCultureFormat(story.Id));
		}
	}
}
