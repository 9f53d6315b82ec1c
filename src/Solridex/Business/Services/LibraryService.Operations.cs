using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using HtmlAgilityPack;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Services.Contract.BackgroundTransfer;
using Windows.Storage;
using Solridex.Business.Entities;
using Solridex.Business.Extensions;
using Solridex.Business.Persistence;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using velneNex.Umbrella.Patterns;
using Solridex.Business.Contracts;
using System.Reactive.Threading.Tasks;
using System.Reactive.Linq;
using System.Reactive.Concurrency;

namespace Solridex.Business.Services
{

	public partial class LibraryService : ILibraryService
	{
		private void MarkLibraryAsPersisted()
		{
			_isLibraryPersisted.OnNext(true);
		}

#if LEGACY_LIBRARY_VARIANT // LibraryService.Sync.cs builds GetLastSyncTime from the settings, where PersistLibrary stores it; this one reads persister metadata that does not exist
		private async Task<long> GetLastSyncTime(CancellationToken ct)
		{
			var user = await _authenticationService.GetAndObserveCurrentUser().FirstAsync(ct);

			var lastSyncTime = await _libraryPersister.GetMetadata(ct).Select(m => m == null ? 0 : m.LastSyncTime);

			return lastSyncTime;
		}
#endif

#if LEGACY_LIBRARY_VARIANT // LibraryService.Sync.cs builds PersistFullLibrary (settings timestamp, ReplaceAllPersistedStories, download queue); this one calls a SyncData the persister does not have
		/// <summary>
		/// Flags the library as persisted before the write is awaited, so observers of
		/// _isLibraryPersisted see true even if SyncData later fails or is cancelled.
		/// </summary>
		private async Task PersistFullLibrary(CancellationToken ct, StoryData[] libraryStories, long lastSyncTimestamp)
		{
			MarkLibraryAsPersisted();
			await _libraryPersister.SyncData(ct, null, libraryStories, lastSyncTimestamp);
		}
#endif

#if LEGACY_LIBRARY_VARIANT // LibraryService.Sync.cs builds HandleUpdatedStories: it also marks the library persisted and queues the stories with their reading positions; this one queues them as fetched
		private async Task HandleUpdatedStories(CancellationToken ct, LibraryChangesData changes, ChangeTransaction transaction)
		{
			var updatedChanges = changes.Changes.Safe()
				.Where(lc => lc.Parts?.FirstOrDefault()?.Operation?.ToUpperInvariant() == UpdateOperation)
				.ToArray();

			// Stories are fetched by the ids of the changes whose first part is marked UPDATE.
			var updatedStories = await _solridexR2Provider.GetStories(ct,
				updatedChanges.Select(lc => lc.Id));

			// Each fetched story gets the part id and position of the first part in its matching
			// change; with no match or no parts, both fall back to 0.
			var updatedStoriesWithReadingPosition = GetUpdatedStoriesWithReadingPosition(updatedChanges, updatedStories);

			// The stories are already stored, so they replace their stored copies.
			await _libraryPersister.UpdatePersistedStore(ct, transaction, updatedStoriesWithReadingPosition);
			
			// Downloads are queued from the stories as fetched, without the reading positions
			// merged above.
			ScheduleAddToDownload(updatedStories.Stories.ToArray());
		}
#endif

		private StoryData[] GetUpdatedStoriesWithReadingPosition(LibraryChangeData[] libraryChanges, StoriesData updatedStories)
		{
			return updatedStories
				.Stories.Select(s => s.WithReadingPosition(new ReadingPositionData(GetUpdatedPartId(libraryChanges, s), GetUpdatedPosition(libraryChanges, s))))
				.ToArray();
		}

		/// <summary>
		/// Trim drops the null left by FirstOrDefault when a change has no parts, so FirstOrDefault
		/// then returns 0 rather than failing on a null part.
		/// </summary>
		private int GetUpdatedPartId(LibraryChangeData[] libraryChanges, StoryData s) 
		{
			return libraryChanges.Where(lc => lc.Id == s.Id)
				.Select(lc => lc.Parts.FirstOrDefault())
				.Trim()
				.Select(part => part.PartId)
				.FirstOrDefault();
		}

		private double GetUpdatedPosition(LibraryChangeData[] libraryChanges, StoryData s)
		{
			return libraryChanges.Where(lc => lc.Id == s.Id)
				.Select(lc => lc.Parts.FirstOrDefault())
				.Trim()
				.Select(part => part.Position)
				.FirstOrDefault();
		}

		private async Task HandleRemovedStories(CancellationToken ct, LibraryChangesData changes, UserData user, ChangeTransaction transaction)
		{
			// Local removal and archiving run at the same time; neither waits for the other, and a
			// failure in either faults the whole task.
			await Task.WhenAll(
						DeleteStoryFromLocalStorage(ct, changes.RemovedLibraryChanges.Select(sr => sr.Id).ToArray()),
						AddToArchive(user.Username, changes.RemovedLibraryChanges.Select(sr => sr.Id).ToArray(), _repoProvider));
		}

		private async Task HandleAddedStories(CancellationToken ct, LibraryChangesData changes, UserData user, ChangeTransaction transaction)
		{
			var serverAddedStories = await _solridexR2Provider.GetStories(ct,
				changes.AddedLibraryChanges.Select(lc => lc.Id));

			await _libraryPersister.AddToPersistedStore(ct, transaction, serverAddedStories.Stories.ToArray());

			ScheduleAddToDownload(serverAddedStories.Stories.ToArray());
		}

#if LEGACY_LIBRARY_VARIANT // LibraryService.Downloads.cs builds AddToDownloadQueue; this one only calls ScheduleAddToDownload, which calls AddToDownloadQueue again, so it would never download
		private async Task AddToDownloadQueue(CancellationToken ct, params StoryData[] stories)
		{
			ScheduleAddToDownload(stories);
		}
#endif

		private async Task<StoryData[]> GetStoriesToDownload(CancellationToken ct, StoriesData[] stories)
		{
			// Every container is paged out in parallel, then all pages of all containers are
			// flattened into one story array.
			var storiesToDownload = await Task.WhenAll(stories.Select(container => container.GetAllPages(ct, GetAllStoriesByUrl)));
			return storiesToDownload.SelectMany(s => s).SelectMany(story => story.Stories).ToArray();
		}

		private async Task<StoriesData[]> GetStoryContainersToDownload(CancellationToken ct, StoryData[] stories)
		{
			// The filter is the newest LastModified among the given stories; a story with no
			// LastPublishedPart counts as default DateTimeOffset, so it never raises the filter.
			// Max throws when the stories array is empty.
			return await _linkProvider.GetAllLibraryStories(ct, greatestLastModifiedFilter: stories.Select(story => story.LastPublishedPart != null ? story.LastPublishedPart.LastModified : new DateTimeOffset()).Max(), limit: 40)
				.GetAllPages(ct, GetAllStoriesByUrl, s => !s.More || s.Stories.Count() > 105); 
		}

		private async Task<StoriesData> GetAllStoriesByUrl(CancellationToken ct, String url)
		{
			return await _repoProvider.GetAllStoriesByUrl(ct, url);
		}
#if LEGACY_LIBRARY_VARIANT // LibraryService.Downloads.cs builds CreateTransfers on the transfer service the framework declares (Create); this one calls an Init and a ProcessOperations it does not have
		private async Task CreateTransfers(CancellationToken ct, StoryData[] storiesToDownload) 
		{
			var libraryOperations = Enumerable.Empty<IBackgroundTransferItem>();

			foreach (var story in storiesToDownload) 
			{
				libraryOperations = libraryOperations.Concat(CreateTransfer(ct, story));
			}
			  
			// The transfer service is initialised before any operation is handed to it.
			await _transferService.Init(ct);

			await Task.WhenAll(
					_transferService.ProcessOperations(ct, DestinationDirectory, GetDisplayNameForOperation, libraryOperations.ToArray())
				);
		}
#endif

		private void CancelBackgroundOperations()
		{
			// Clearing transfers is scheduled on the background scheduler rather than awaited, so
			// it may still be running when this method returns.
			_backgroundScheduler.ScheduleTask((ct, scheduler) => _transferService.ClearAll(ct));
			_backgroundDisposable.Clear();
		}

		private Task DeleteStoryFromLocalStorage(CancellationToken ct, string[] storyIds)
		{
			return Task.WhenAll(storyIds.Select(storyId => _storyStorageService.RemoveFromLibrary(ct, storyId)));
		}

		private async Task ClearLibrary(CancellationToken ct)
		{
			await _libraryPersister.ClearLibrary(ct);
		}

		public async Task RemoveFromArchive(CancellationToken ct, StoryData[] stories, bool moveToLibrary = false)
		{
			// This call takes no cancellation token, unlike the other user lookups, so ct cannot
			// cancel the wait for the current user.
			var user = await _authenticationService.GetAndObserveCurrentUser().FirstAsync();

			if (user != null)
			{
				var storyIds = stories.Select(s => s.Id).ToArray();

				// The restore on the server finishes before any local change or library add
				// starts.
				await Task.WhenAll(
					RestoreObject(user.Username, "archived_stories", storyIds, _repoProvider)
					);

				// Task.FromResult(0) stands in for the add when moveToLibrary is false, so the
				// WhenAll below has the same shape either way.
				var addToLibraryTask = moveToLibrary ? AddToLibrary(ct, stories) : Task.FromResult(0);

				await Task.WhenAll(
					addToLibraryTask,
					_libraryPersister.RemoveFromArchivePersistedStore(ct, null, stories),
					_syncService.RequestSync(),
					Task.Run(() => CancelBackgroundOperations())
					);
			}
		}

		public IObservable<ReadingPosition> ObserveStoryReadingPositionChanged(string storyId)
		{
			return _readingPositionChanged.Where(s => s.StoryId == storyId);
		}

		private async Task UpdateReadingPosition(CancellationToken ct, ReadingPosition storyReadingPosition)
		{
			var story = await this.GetStory(ct, storyReadingPosition.StoryId);

			// A position for a story not in the local library is dropped and no change is
			// published.
			if (story != null)
			{
				var readingPosition = storyReadingPosition.ToClientReadingPosition();

				await _libraryPersister.UpdateStoryReadingPosition(ct, story.WithReadingPosition(readingPosition));
				// Subscribers are notified only after the persisted story carries the new
				// position.
				_readingPositionChanged.OnNext(readingPosition.ToBusinessReadingPosition(story.Id));
			}
		}

		public async Task AddToLibrary(CancellationToken ct, StoryData[] stories)
		{
			var user = await _authenticationService.GetAndObserveCurrentUser().FirstAsync(ct);

			// The server add comes first; if it throws, nothing is stored locally and no download
			// is queued.
			await _repoProvider.AddStoriesToLibrary(ct, user.Username, stories.Select(s => s.Id).ToArray());
			await _libraryPersister.AddToPersistedStore(ct, null, stories);

			ScheduleAddToDownload(stories);
		}

		private Func<CancellationToken, Task<StoriesData[]>> CreateAllPagesLoader(StoriesData storiesData)
		{
			return ct2 => storiesData.GetAllPages(ct2, GetAllStoriesByUrl);
		}


		public async Task UpdateLastReadBookId(CancellationToken ct, string bookId)
		{
			var user = await _authenticationService.GetAndObserveCurrentUser().FirstAsync(ct);

			await _repoProvider.UpdateLastReadBookId(ct, user.Username, bookId);
		}

		public async Task<string> GetLastReadBookId(CancellationToken ct)
		{
			var user = await _authenticationService.GetAndObserveCurrentUser().FirstAsync(ct);
			LibraryResponseData libraryResponse = await _repoProvider.GetLibrary(ct, user.Username);

			return libraryResponse.LastReadBookId;
		}

#if LEGACY_LIBRARY_VARIANT // LibraryService.State.cs builds GetIsLibraryPersisted from the _isLibraryPersisted subject the constructor sets; this one asks the persister, which keeps no such flag
		public async Task<Boolean> GetIsLibraryPersisted(CancellationToken ct)
		{
			var user = await _authenticationService.GetAndObserveCurrentUser().FirstAsync(ct);
			return await _libraryPersister.GetIsLibraryPersisted(ct);
		}
#endif

		public void Dispose()
		{
			_subscriptions.Dispose();
		}
	}
}
