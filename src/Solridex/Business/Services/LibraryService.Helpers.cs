using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Patterns.Serialization;
using Solridex.Business.Contracts;
using Solridex.Business.Dto;
using Solridex.Business.Extensions;
using Solridex.Business.Repositories;

namespace Solridex.Business.Services
{
	/// <summary>
	/// The members the library pieces call and none of them declares: their collaborators
	/// (set by the constructor from what the registration hands in) and the server reads of the
	/// library sync.
	/// </summary>
	public partial class LibraryService
	{
		private const int LibraryPageSize = 100;

		private readonly SolridexR2Provider _solridexR2Provider;
		private readonly LibraryLinkProvider _linkProvider;
		private readonly LibrarySyncService _syncService;

		/// <summary>
		/// Moves stories from the library to the archive on the server.
		/// </summary>
		private Task AddToArchive(string username, string[] storyIds, IRepositoryProvider repositoryProvider)
		{
			return storyIds.Safe().Any()
				? repositoryProvider.AddStoriesToArchive(CancellationToken.None, username, storyIds)
				: Task.CompletedTask;
		}

		/// <summary>
		/// Takes stories out of one of the user's collections on the server; only the archive
		/// ("archived_stories") is known. The stories are not put back into the library here:
		/// RemoveFromArchive adds them itself when asked to.
		/// </summary>
		private Task RestoreObject(string username, string collection, string[] ids, IRepositoryProvider repositoryProvider)
		{
			if (!string.Equals(collection, "archived_stories", StringComparison.OrdinalIgnoreCase))
			{
				throw new NotSupportedException("Unknown collection " + collection);
			}

			return ids.Safe().Any()
				? repositoryProvider.DeleteStoriesFromArchive(CancellationToken.None, username, false, ids)
				: Task.CompletedTask;
		}

		/// <summary>
		/// The library's change log since the sync token, as JSON (WebApiLibraryChangesDto); null
		/// when the server gives none.
		/// </summary>
		private async Task<Stream> GetLibraryChanges(CancellationToken ct, UserData user, string syncToken)
		{
			var changes = await _repoProvider.GetStoriesInLibraryWithDelta(ct, user.Username, ParseSyncToken(syncToken));
			if (changes == null)
			{
				return null;
			}

			return _serializer.Serialize(new WebApiLibraryChangesDto { Changes = changes.Changes, LastSyncTimestamp = changes.LastSyncTimestamp });
		}

		/// <summary>
		/// The reading positions of the change log since the sync token (the position of the
		/// first part of each change), as JSON (WebApiReadingPositionListDto); null when the
		/// server gives none.
		/// </summary>
		private async Task<Stream> GetLibraryPositions(CancellationToken ct, UserData user, string syncToken)
		{
			var changes = await _repoProvider.GetStoriesInLibraryWithDelta(ct, user.Username, ParseSyncToken(syncToken));
			if (changes == null)
			{
				return null;
			}

			var positions = changes.Changes.Safe()
				.Where(change => change.Parts.Safe().Any())
				.Select(change => new WebApiReadingPositionDto
				{
					StoryId = change.Id,
					PartId = change.Parts.First().PartId,
					Position = change.Parts.First().Position,
					LastReadDate = change.Parts.First().DateAdded,
				})
				.ToArray();

			return _serializer.Serialize(new WebApiReadingPositionListDto { Positions = positions });
		}

		/// <summary>
		/// The whole library of the user, page after page.
		/// </summary>
		private async Task<WebApiLibraryData> GetLibraryFromServer(CancellationToken ct, UserData user)
		{
			var page = await _repoProvider.GetStoriesInLibrary(ct, user.Username, 0, LibraryPageSize);
			var stories = new List<StoryData>((page?.StoriesInLibrary).Safe());
			var total = page?.NumberOfStoriesInLibrary ?? 0;
			var lastSync = page?.LastSyncTimestamp ?? 0;

			while (page != null && page.NextUrl.HasValueTrimmed() && page.StoriesInLibrary.Safe().Any())
			{
				UpdateDownloadProgress(0, stories.Count, total);
				page = await _repoProvider.GetStoriesInLibraryFromUrl(ct, page.NextUrl);
				stories.AddRange((page?.StoriesInLibrary).Safe());
			}

			UpdateDownloadProgress(0, stories.Count, stories.Count);
			return new WebApiLibraryData { Stories = stories.ToArray(), LastSyncTimestamp = lastSync };
		}

		/// <summary>
		/// Reads in full (text address and cover) the stories that come without them, into the
		/// persisted library.
		/// </summary>
		private async Task HydrateStories(StoryData[] stories)
		{
			var incomplete = stories.Safe().Where(story => story.StoryTextUrl == null).ToArray();
			if (incomplete.Length == 0 || _libraryPersister == null)
			{
				return;
			}

			var containers = await GetFullDataForStoryChanges(CancellationToken.None, incomplete);
			var hydrated = containers.Safe().SelectMany(container => (container?.Stories).Safe()).ToArray();
			await _libraryPersister.UpdatePersistedStore(CancellationToken.None, null, hydrated);
		}

		/// <summary>
		/// Loads the persisted library once, reporting (loaded, total) stories.
		/// </summary>
		private async Task PrefetchInMemoryLibraryIfRequired(Action<int, int> progress, CancellationToken ct)
		{
			var stories = await _libraryPersister.Load(ct);
			var count = stories?.Length ?? 0;
			progress(count, count);
		}

		/// <summary>
		/// Publishes the download progress: <paramref name="offset"/> percent already done, the
		/// rest shared by <paramref name="current"/> of <paramref name="total"/>.
		/// </summary>
		private void UpdateDownloadProgress(int offset, int current, int total)
		{
			var remaining = 100 - offset;
			var percent = total <= 0 ? 100 : offset + (Math.Min(current, total) * remaining / total);
			_libraryDownloadPercent.OnNext(percent);
		}

		private static long ParseSyncToken(string syncToken)
		{
			long value;
			return long.TryParse(syncToken, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out value) ? value : InvalidLastSync;
		}
	}
}
