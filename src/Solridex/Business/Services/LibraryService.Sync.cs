using velneNex.Umbrella.Extensions;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Contracts;
using Solridex.Business.Extensions;
using Solridex.Business.Persistence;

namespace Solridex.Business.Services
{
	/// <summary>
	/// Service that facilitates communication with the library to add/remove/update stories.
	/// </summary>
	[SuppressMessage("velnenex.Usage", "NV2003", Justification = "Complex functionality")]
	[SuppressMessage("velnenex.Usage", "NV2004", Justification = "Complex functionality")]
	public partial class LibraryService : ILibraryService, IDisposable
	{
		/// <summary>
		/// Update the complete library.  Sync as much as possible
		/// </summary>
		public async Task RefreshLibrary(CancellationToken ct, UserData user)
		{
			var lastLibSync = await GetLastSyncTime(ct);

			LibraryResponseData libraryResponse = null;
			LibraryChangesData changes = null;
			var storiesInLibrary = new List<StoryData>();
			var numStoriesInLibrary = 0;

			// FullLibrary
			if (lastLibSync == 0)
			{
				try
				{
					libraryResponse = await _repoProvider.GetStoriesInLibrary(ct, user.Username, 0, LibraryPageSize);

					numStoriesInLibrary = libraryResponse.NumberOfStoriesInLibrary;
					storiesInLibrary.AddRange(libraryResponse.StoriesInLibrary);
					if (numStoriesInLibrary > 0)
					{
						// Stops on a missing next URL or an empty page, so a server that keeps
						// returning a next link with no stories cannot loop forever.
						while (libraryResponse.NextUrl.HasValue() && libraryResponse.StoriesInLibrary.Any())
						{
							// Reported before each next-page fetch, so it trails the true count by
							// one page; integer math, e.g. 250 of 1000 stories gives 25. The loop
							// condition guarantees numStoriesInLibrary is above zero here.
							_libraryDownloadPercent.OnNext((storiesInLibrary.Count * 100) / numStoriesInLibrary);
							libraryResponse = await _repoProvider.GetStoriesInLibraryFromUrl(ct, libraryResponse.NextUrl);
							storiesInLibrary.AddRange(libraryResponse.StoriesInLibrary);
						}
					}
					_libraryDownloadPercent.OnNext(100);
				}
				catch (SolridexClientException)
				{
					// On a failed full fetch any stories gathered so far still go to
					// PersistLibrary below, with timestamp 0; with none gathered, the persisted
					// stories are kept.
					MarkLibraryAsPersisted();
					if (!storiesInLibrary.Any())
					{
						return;
					}
					libraryResponse = null;
				}
			}
			// Delta
			else
			{
				var deltaFailed = false;

				// Try delta, but if exception, we'll try re-querying the full library.
				try
				{
					// On success changes is non-null, so PersistLibrary applies the delta even if
					// storiesInLibrary is empty.
					changes = await _repoProvider.GetStoriesInLibraryWithDelta(ct, user.Username, lastSyncTimestamp: lastLibSync);
				}
				catch (SolridexClientException)
				{
					deltaFailed = true;
				}

				// If the delta failed, re-query all library
				if (deltaFailed)
				{
					try
					{
						// query all library - No Pagination
						libraryResponse = await _repoProvider.GetStoriesInLibrary(ct, user.Username);
						storiesInLibrary.AddRange(libraryResponse.StoriesInLibrary);
					}
					catch(SolridexClientException)
					{
						MarkLibraryAsPersisted();
						return;
					}
				}
			}

			// With no response the timestamp falls back to 0, which GetLastSyncTime treats as
			// never synced, so the next refresh does a full paged fetch.
			await PersistLibrary(ct, user, changes, storiesInLibrary.ToArray(), libraryResponse?.LastSyncTimestamp ?? 0);
		}

#if LEGACY_LIBRARY_VARIANT // LibraryService.cs builds PersistLibrary, the copy its callers there are written for: it replaces the whole library with the stories given, whatever the change list (an empty one from the device's files or an empty server library)
		/// <summary>
		/// Writes the user's library to storage, based on the type of change.
		/// </summary>
		/// <param name="ct">The CancellationToken.</param>
		/// <param name="changes">The changelog(delta) for the library, if there is one.</param>
		/// <param name="libraryStories">All stories in the library</param>
		private async Task PersistLibrary(CancellationToken ct, UserData user, LibraryChangesData changes, StoryData[] libraryStories, long lastLibrarySync)
		{
			// A non-null array always arrives from RefreshLibrary, so a null changes value always
			// takes the full-replace path, even when the list is empty.
			if (changes == null && libraryStories != null)
			{
				await PersistFullLibrary(ct, libraryStories, lastLibrarySync);
			}
			else if (changes != null && changes.Changes.Any())
			{
				// The new timestamp is saved only after the transaction completes, so a failure
				// inside it is retried by the next delta.

				var transaction = _libraryPersister.CreateChangeTransaction();
				{
					using (transaction)
					{
						// Removals run first, then additions, then updates, all within one change
						// transaction.
						await HandleRemovedStories(ct, changes, user, transaction);
						await HandleAddedStories(ct, changes, user, transaction);
						await HandleUpdatedStories(ct, changes, transaction);
					}
				}

				await _settingsService.SetValue(LastSyncSettingsKey, changes.LastSyncTimestamp).ToTask(ct);
			}
			else
			{
				MarkLibraryAsPersisted();
				// Reached when a delta came back with no changes.
				if (this.Log().IsErrorEnabled)
				{
					this.Log().Error($"Library hasn't been updated! Full library and Delta are null. Something probably went wrong.");
				}
			}
		}
#endif

		/// <summary>
		/// Gets the last library synchronization time from the settings.
		/// </summary>
		/// <param name="ct">Cancellation token to allow for cancellation of the task prematurely</param>
		/// <returns>The time as a long, timestamp that was read from the settings.</returns>
		private async Task<long> GetLastSyncTime(CancellationToken ct) => await _settingsService.GetValue(LastSyncSettingsKey, () => 0L).FirstAsync(ct);

		/// <summary>
		/// Just syncs the entire library. Generally this is used when this is the first time a user has this app, 
		/// nothing is currently persisted or there was some kind of error that we don't want to track
		/// </summary>
		/// <param name="libraryStories">All Library Stories</param>
		private async Task PersistFullLibrary(CancellationToken ct, StoryData[] libraryStories, long lastSyncTimestamp)
		{
			// Stored before replacing the stories; a timestamp of 0 makes the next sync a full one
			// again.
			await _settingsService.SetValue(LastSyncSettingsKey, lastSyncTimestamp).ToTask(ct);
			await _libraryPersister.ReplaceAllPersistedStories(ct, libraryStories);
			MarkLibraryAsPersisted();
			await AddToDownloadQueue(ct, libraryStories);
		}

		/// <summary>
		/// Gets stories that have been updated or added and persists them to disk.
		/// </summary>
		/// <param name="changes">List of changes that has updated/new stories</param>
		private async Task HandleUpdatedStories(CancellationToken ct, LibraryChangesData changes, ChangeTransaction transaction)
		{
			// Only the first part's operation decides whether a change counts as an update; it is
			// compared case-insensitively.
			var updatedIds = changes.Changes
				.Safe()
				.Where(c => c.Parts?.FirstOrDefault()?.Operation?.ToUpperInvariant() == UpdateOperation)
				.ToArray();

			if (updatedIds.Any())
			{
				var updatedStories = await _repoProvider.GetAllStoriesByIds
				(
					ct,
					updatedIds
						.Select(s => s.Id)
						.ToArray()
				);

				var storiesWithReadingPosition = GetUpdatedStoriesWithReadingPosition(updatedIds, updatedStories);

				// Serialize the stories and persist them to disk
				await _libraryPersister.UpdatePersistedStore(ct, transaction, storiesWithReadingPosition);

				MarkLibraryAsPersisted();
				await AddToDownloadQueue(ct, storiesWithReadingPosition);
			}
			else
			{
				MarkLibraryAsPersisted();
			}
		}
	}
}
