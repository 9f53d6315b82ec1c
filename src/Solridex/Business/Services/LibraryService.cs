using HtmlAgilityPack;
using CommonServiceLocator;
using velneNex.Umbrella;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Patterns.Serialization;
using velneNex.Umbrella.Services.BackgroundTransfer;
using velneNex.Umbrella.Services.Contract.BackgroundTransfer;
using velneNex.Umbrella.Services.Contract.Settings;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Contracts;
using Solridex.Business.Dto;
using Solridex.Business.Entities;
using Windows.Storage;
using Windows.Storage.Search;
using Solridex.Business.Persistence;
using Solridex.Business.Repositories;
using Windows.Globalization;
using Newtonsoft.Json;
using Solridex.Business.Extensions;

namespace Solridex.Business.Services
{
	[SuppressMessage("velnenex.Usage", "NV2003", Justification = "Complex functionality")]
	[SuppressMessage("velnenex.Usage", "NV2004", Justification = "Complex functionality")]
	public partial class LibraryService : ILibraryService, IDisposable
	{
		private const string LastSyncSettingsKey = "LastSyncSettingsKey";
		private const long InvalidLastSync = 0;
		private const string AddOperation = "ADD";
		private const string UpdateOperation = "UPDATE";
		private const string RemoveOperation = "REMOVE";
		private const string StoryFileExtension = ".zip";
		private const string LibraryCoverFormat = "{0}_cover";

		private StoryDataPersister _libraryPersister;

		private readonly IBackgroundTransferService _transferService;
		private readonly Subject<Unit> _archiveChanged;
		private readonly CompositeDisposable _subscriptions = new CompositeDisposable();
		private readonly CompositeDisposable _backgroundDisposable;
		private readonly int _maxConcurrentTasks = 4;
		private readonly ISerializer _serializer;
		private readonly ISubject<bool> _isLibraryPersisted;
		private readonly ISubject<int> _libraryDownloadPercent;
		private readonly IScheduler _backgroundScheduler;
		private readonly IAuthenticationService _authenticationService;
		private readonly ISettingsService<string> _settingsService;
		private readonly string _storagePath;
		private readonly IRepositoryProvider _repoProvider;
		private readonly ISortService _librarySortService;
		private readonly IStoryStorageService _storyStorageService;
		private readonly Subject<ReadingPosition> _readingPositionChanged;

		public LibraryService(
			IRepositoryProvider repoProvider,
			ISettingsService<string> settingsService,
			IAuthenticationService authenticationService,
			ISerializer serializer,
			IScheduler backgroundScheduler,
			ISortService librarySortService,
			IStoryStorageService storyStorageService,
			IBackgroundTransferService transferService)
		{
			_transferService = transferService.Validation()
				.NotNull(() => transferService);

			_serializer = serializer.Validation()
			   .NotNull(() => serializer);

			_backgroundScheduler = backgroundScheduler.Validation()
			   .NotNull(() => backgroundScheduler);

			_authenticationService = authenticationService.Validation()
			   .NotNull(() => authenticationService);

			_settingsService = settingsService.Validation()
				.NotNull(() => settingsService);

			_repoProvider = repoProvider.Validation()
				.NotNull(() => repoProvider);

			_librarySortService = librarySortService.Validation()
				.NotNull(() => librarySortService);

			_storyStorageService = storyStorageService.Validation()
				.NotNull(() => storyStorageService);


			_libraryDownloadPercent = new ReplayOneSubject<int>(Schedulers.Default, 0)
				.DisposeWith(_subscriptions);

			_readingPositionChanged = new Subject<ReadingPosition>()
				.DisposeWith(_subscriptions);

			_isLibraryPersisted = new ReplayOneSubject<bool>(Schedulers.Default, false)
				.DisposeWith(_subscriptions);

			_archiveChanged = new Subject<Unit>()
				.DisposeWith(_subscriptions);

			_backgroundDisposable = new CompositeDisposable()
				.DisposeWith(_subscriptions);

			_storagePath = ApplicationData.Current.LocalFolder.Path;

			// The collaborators of the library pieces, made from what the registration hands in.
			_solridexR2Provider = new SolridexR2Provider(repoProvider);
			_linkProvider = new LibraryLinkProvider(repoProvider, authenticationService);
			_syncService = new LibrarySyncService(Refresh);
		}

		public IObservable<int> GetAndObserveLibraryDownloadPercent()
		{
			return _libraryDownloadPercent;
		}

		public IDisposable InitialSync()
		{
			// Re-syncs only when the user id changes, compared case-insensitively; a null user
			// maps to an empty id, so repeated sign-outs do not trigger a second sync.
			var credentialsChanged = _authenticationService.GetAndObserveCurrentUser()
				.DistinctUntilChanged(x => x?.Id ?? string.Empty, StringComparer.OrdinalIgnoreCase);

			// A new user disposes the previous Update, cancelling its token, so two syncs never
			// write through the persister at once.
			var sync = credentialsChanged
				.SelectManyDisposePrevious((currentUser, ct) => Update(ct, currentUser));

			return sync.Subscribe(_ => { },
				ex => this.Log().Error("Error trying to update library", ex));
		}

		public async Task UpdateStoryReadingPosition(CancellationToken ct, ReadingPosition storyReadingPosition)
		{
			await UpdateReadingPosition(ct, storyReadingPosition);
		}

		public async Task Add(CancellationToken ct, params StoryData[] stories)
		{
			// When no library has been persisted yet (null), nothing is saved and no archive
			// change is raised.
			var local = await _libraryPersister.Load(ct);
			if (local != null)
			{
				// Incoming stories replace existing entries with the same id. ToDictionary throws
				// if the stored library already holds a duplicate id.
				var dictionaryLibrary = local.ToDictionary(x => x.Id);
				foreach (StoryData story in stories)
				{
					dictionaryLibrary[story.Id] = story;
				}

				await _libraryPersister.ReplaceAllPersistedStories(ct, dictionaryLibrary.Values.ToArray());
				_archiveChanged.OnNext(Unit.Default);
			}
		}

		private void ScheduleAddToDownload(StoryData[] stories)
		{
			_backgroundDisposable.Add(
				_backgroundScheduler.ScheduleTask(
					(ct2, i) => AddToDownloadQueue(ct2, stories)
				)
			);
		}

		public async Task Archive(CancellationToken ct, params StoryData[] stories)
		{
			var user = _authenticationService.CurrentUser;

			await _repoProvider.AddStoriesToArchive(ct, user.Username, stories.Select(x => x.Id).ToArray());

			var local = await _libraryPersister.Load(ct);
			if (local != null)
			{
				// Stories are matched by id only, so callers may pass copies that are not the
				// stored instances.
				var notArchivedStories = local.Except(stories, EqualityComparers.StoryDataIdEqualityComparer).ToArray();
				await _libraryPersister.Save(ct, notArchivedStories);

				_archiveChanged.OnNext(Unit.Default);
				// The library is saved and observers notified before files are deleted, so a
				// failed deletion does not restore archived stories.
				await ScheduleRemoveFromStorage(ct, stories.Select(x => x.Id).ToArray());

				await CancelArchivedTranfers(ct, stories.Select(x => x.Id).ToArray());
			}
		}

#if LEGACY_LIBRARY_VARIANT // LibraryService.Archive.cs builds ScheduleRemoveFromStorage: it also removes the stories from the persisted library and deletes their files through the storage service in the background
		private async Task ScheduleRemoveFromStorage(CancellationToken ct, string[] storiesId)
		{
			var folder = await _storyStorageService.EnsureStorageFolderForCurrentUser(ct);

			foreach (var id in storiesId)
			{
				var storyFolder = await folder.TryGetFolderAsync(id);
				if (storyFolder != null)
				{
					await storyFolder.DeleteAsync();
				}

				// Covers are named "{id}_cover" in the current user's storage folder.
				var coverFile = await folder.TryGetFileAsync(string.Format(LibraryCoverFormat, id));
				if (coverFile != null)
				{
					await coverFile.DeleteAsync();
				}
			}
		}
#endif

#if LEGACY_LIBRARY_VARIANT // LibraryService.Archive.cs builds CancelArchivedTranfers on the transfer service the framework declares (GetQueue, CancelAndCleanUp); this one calls a Kill the service does not have
		private async Task CancelArchivedTranfers(CancellationToken ct, string[] storiesId)
		{
			// Transfers without extra data are ignored; those that have it are expected to carry a
			// "StoryId" entry.
			var transfers = _transferService.GetQueue()
				.Where(transfer =>
					transfer.ExtraData != null
					&& storiesId.Any(storyId => transfer.ExtraData["StoryId"] == storyId))
				.Select(transfer => transfer.Id)
				.ToArray();

			if (transfers.Length > 0)
			{
				await _transferService.Kill(transfers);
			}
		}
#endif

		public async Task Remove(CancellationToken ct, params StoryData[] stories)
		{
			await _libraryPersister.RemoveFromPersistedStore(ct, null, stories.Select(story => story.Id).ToArray());
		}

		public async Task<StoryData[]> GetStoriesInArchive(
			CancellationToken ct,
			int? offset = null,
			int? limit = null)
		{
			var user = _authenticationService.CurrentUser;

			var stories = await GetArchive(ct, offset, limit);

			if (stories == null)
			{
				return new StoryData[0];
			}

			// User data is merged into each story only when the user has no properties of its own;
			// the stored array is modified in place.
			if (!user.HasProperties)
			{
				for (var i = 0; i < stories.Length; i++)
				{
					stories[i] = stories[i].Merge(user);
				}
			}

			return stories;
		}

		/// <summary>
		/// Gets the local cover url.
		/// </summary>
		/// <param name="story">The story.</param>
		public async Task<string> GetLocalCoverUrl(CancellationToken ct, StoryData story)
		{
			var localUrl = string.Empty;
			// Builds the path relative to the local folder and passes it to TryGetFileAsync on that
			// folder; when no file is found, the remote cover url is returned instead.
			var localCoverPath = Path.Combine(StoryConstants.LibraryFolderName, string.Format(LibraryCoverFormat, story.Id));
			var folder = await StorageFolder.GetFolderFromPathAsync(_storagePath);

			var coverFile = await folder.TryGetFileAsync(localCoverPath);
			if (coverFile != null)
			{
				localUrl = coverFile.Path;
			}
			else
			{
				localUrl = story.Cover;
			}

			return localUrl;
		}

#if LEGACY_LIBRARY_VARIANT // LibraryService.Stories.cs builds GetStory: it reads the persister through Load(ct) once the library is persisted; this one calls a Get() the persister does not have
		public async Task<StoryData> GetStory(CancellationToken ct, string storyId)
		{
			var library = await _libraryPersister.Load(ct);
			// Ids are compared case-insensitively; returns null when no library is stored or no
			// story matches.
			return library?
				.Where(x => string.Equals(x.Id, storyId, StringComparison.InvariantCultureIgnoreCase))
				.FirstOrDefault();
		}
#endif

		public IObservable<bool> GetAndObserveIsSynced(StoryData story)
		{
			// Follows the most recently enqueued story-file transfer for the story and reports
			// true only once it has completed. It starts with false.
			return _transferService.GetAndObserveQueue(x =>
				x.ExtraData?["StoryId"] == story.Id &&
				x.ExtraData?["TransferType"] == "StoryFile")
				.Select(transfers => transfers.OrderByDescending(transfer => transfer.EnqueueDate).FirstOrDefault())
				.SelectManyDisposePrevious(ObserveTransferState)
				.DistinctUntilChanged()
				.StartWith(() => false, Schedulers.Default);
		}

		private IObservable<bool> ObserveTransferState(IBackgroundTransferItem transfer)
		{
			if (transfer == null)
			{
				return Observable.Return(false, Schedulers.Default);
			}

			return transfer
						.GetAndObserveState()
						.Trim()
						.Select(state => state.State == TransferState.Completed);
		}

		/// <summary>
		/// Gets the story part html content.
		/// </summary>
		/// <returns>The story part html content.</returns>
		/// <param name="storyId">Story identifier.</param>
		/// <param name="partId">Part identifier.</param>
		public async Task<Stream> GetStoryPartContent(CancellationToken ct, string storyId, string partId)
		{
			var transfer = await GetStoryTransfer(ct, storyId);
			// Parts are read as "{partId}.zip" from the story's transfer storage; the view count
			// rises only when that stream exists.
			var result = await _transferService.TryGetStreamFromFile(storyId, partId + ".zip");

			if (result != null)
			{
				// A story without stats starts from a new record, so its first read stores a count
				// of 1.
				var storyStats = await _repoProvider.StoryStatsRepository().Get(storyId) ?? new StoryStats();
				storyStats.ViewCount = storyStats.ViewCount + 1;
				storyStats.Id = storyId;
				await _repoProvider.StoryStatsRepository().CreateOrUpdate(storyStats);
			}

			return result;
		}

#if LEGACY_LIBRARY_VARIANT // LibraryService.Stories.cs builds GetStoryTransfer; this one reads LookupDate and State.State, which transfer items do not have
		private async Task<IBackgroundTransferItem> GetStoryTransfer(CancellationToken ct, string storyId)
		{
			var queue = await _transferService.GetAndObserveQueue()
				.FirstOrDefaultAsync();

			var allTransfer = queue.Where(x =>
				  x.ExtraData?["TransferType"] == "StoryFile" &&
				  string.Compare(x.ExtraData["StoryId"], storyId, StringComparison.OrdinalIgnoreCase) == 0);
			// order by last time edited.
			var latestStory = allTransfer.OrderByDescending(x => x.LookupDate).FirstOrDefault(x => x.State.State == TransferState.Completed);
			return latestStory;
		}
#endif

		public async Task<StoryData[]> GetStories(CancellationToken ct)
		{
			var localLibrary = await _libraryPersister.Load(ct) ?? new StoryData[0];

			var sort = await _librarySortService.GetLibrarySortCategory(ct);
			var sortedStories = SortStoryData(localLibrary, sort);

			return sortedStories;
		}

		[SuppressMessage("velnenex.Usage", "NV2005", Justification = "Simple switch case")]
		private StoryData[] SortStoryData(StoryData[] localLibrary, SortCategory sortCategory)
		{
			switch (sortCategory)
			{
				case SortCategory.RecentlyRead:
					return localLibrary.Safe()
						.OrderByDescending(story => story.ReadingPosition?.LastReadDate ?? DateTimeOffset.MinValue)
						.ToArray();

				case SortCategory.RecentlyUpdated:
					return localLibrary.Safe()
						.OrderByDescending(story => story.ModifyDate ?? DateTimeOffset.MinValue)
						.ToArray();

				case SortCategory.Title:
					return localLibrary.Safe()
						.OrderBy(story => story.Title)
						.ToArray();

				case SortCategory.Writer:
					// Stories without a user get a null key and sort first.
					return localLibrary.Safe()
						.OrderBy(story => story.User?.Name)
						.ToArray();

				// Unknown categories keep the stored order.
				default:
					return localLibrary.Safe()
						.ToArray();
			}
		}

		public IObservable<Unit> ObserveLibraryListChanged(bool observeSorting = false)
		{
			if (observeSorting == false)
			{
				return _libraryPersister.ObserveStoriesChanged();
			}
			else
			{
				// Skip(1) drops the current sort value replayed on subscribe, so only real changes
				// of sort order raise a signal.
				return _libraryPersister.ObserveStoriesChanged()
					.Merge(_librarySortService.GetAndObserveLibrarySortCategoryChanged().Skip(1));
			}
		}

		public IObservable<Unit> ObserveArchiveListChanged()
		{
			return _archiveChanged;
		}

		private async Task Update(CancellationToken ct, UserData user)
		{
			// One persister serves every user, as it resolves its storage folder for the current
			// user on each access; its observers (the library list, get started) keep listening
			// across a change of user. Without a user there is no storage folder to sync.
			_libraryPersister = _libraryPersister ?? GetLibraryPersister();

			if (user != null)
			{
				await Refresh(ct);
			}
		}

		public async Task Refresh(CancellationToken ct)
		{
			var user = await _authenticationService.GetAndObserveCurrentUser().FirstAsync();

			var folder = await PerformLegacyStorageAdjustments(ct);

			// Only the top level of the library folder is listed; the query result is ordered by
			// file name.
			// PerformLegacyStorageAdjustments gives null when there is no library folder yet (first
			// run): there are no local files then.
			var files = folder == null ? new StorageFile[0] : await folder.GetFilesAsync(CommonFileQuery.OrderByName);
			var lastSyncSetting = await _settingsService.GetValue<string>(LastSyncSettingsKey, () => (string)null).FirstAsync(ct);

			var libraryStories = await _libraryPersister.Load(ct) ?? new StoryData[0];
			var dictionaryLibrary = libraryStories.ToDictionary(x => x.Id);

			// Story files are keyed by display name (name without extension), which must equal the
			// story id. ToDictionary throws if two matching files share a display name.
			var dictionaryFiles = files
				.Where(x => x.FileType == StoryConstants.StoryFileExtension)
				.ToDictionary(k => k.DisplayName);

			// Only stories that are both in the persisted library and present as a local story
			// file get the user and modify date stamped below (the date on a reading position
			// only, as a story not read yet has none).
			var localAvailableStory = dictionaryFiles
				.Keys.Intersect(dictionaryLibrary.Keys)
				.ToArray();

			foreach (var storyId in localAvailableStory)
			{
				var story = dictionaryLibrary[storyId];
				story.User = user.Clone();
				story.ReadingPosition?.StoryModifyDateUTC = story.ModifyDateUTC;
			}

			// Source order: any file in the library folder wins over the server. A stored
			// last-sync token selects an incremental update of the user's library; with neither
			// (or no library of this user yet: the token is kept for the device), the whole
			// library is fetched.
			if (files.Any())
			{
				await PersistLibraryFromStorage(ct, user);
			}
			else if (lastSyncSetting != null && libraryStories.Any())
			{
				await UpdateLibraryFromWeb(ct, user);
			}
			else
			{
				await PersistLibraryFromWeb(ct, user);
			}

			// Set only after one of the three branches completes; an exception above leaves the
			// flag at its previous value.
			_isLibraryPersisted.OnNext(true);
		}

		private async Task UpdateLibraryFromWeb(CancellationToken ct, UserData user)
		{
			var localLibraryDictionary = (await _libraryPersister.Load(ct) ?? new StoryData[0]).ToDictionary(x => x.Id);
			// With no stored token, "0" is sent as the starting point.
			var localLibraryLastRead = await _settingsService.GetValue<string>(LastSyncSettingsKey, () => (string)null).FirstAsync(ct) ?? "0";

			try
			{
				var changesJson = await this.GetLibraryChanges(ct, user, localLibraryLastRead);
				var positionsJson = await this.GetLibraryPositions(ct, user, localLibraryLastRead);
				// A null response from either call drops back to a full fetch instead of applying
				// partial changes.
				if (changesJson == null || positionsJson == null)
				{
					await PersistLibraryFromWeb(ct, user);
					return;
				}

				var changes = _serializer.Deserialize<WebApiLibraryChangesDto>(changesJson)
					.Map(x => x.Convert());

				var positions = _serializer.Deserialize<WebApiReadingPositionListDto>(positionsJson)
					.Map(x => x.Convert());

				var hasChanges = false;

				// Server changes for stories not present locally add them.
				foreach (var change in changes.Updated)
				{
					StoryData existingStory;
					if (!localLibraryDictionary.TryGetValue(change.Id, out existingStory))
					{
						localLibraryDictionary[change.Id] = change;
					}
					await PrefetchInMemoryLibraryIfRequired((current, total) => UpdateDownloadProgress(0, current, total), ct);
					hasChanges = true;
				}

				foreach (var position in positions)
				{
					StoryData existingStory;
					if (!localLibraryDictionary.TryGetValue(position.StoryId, out existingStory))
					{
						continue;
					}
					hasChanges = true;
				}

				// The stories removed on the server leave the library, which is saved on every sync,
				// so that added stories are kept too.
				await _libraryPersister.ReplaceAllPersistedStories(ct, localLibraryDictionary.Values.Where(story => !changes.Deleted.Contains(story.Id)).ToArray());

				// The token advances only when at least one known story changed or moved its
				// position; otherwise the same token is sent next time.
				if (hasChanges)
				{
					await _settingsService.SetValue(LastSyncSettingsKey, changes.CurrentToken).FirstOrDefaultAsync();
				}
			}
			catch
			{
				await PersistLibraryFromWeb(ct, user);
			}
		}

		private StoryDataPersister GetLibraryPersister()
		{
			return new StoryDataPersister(_serializer, ct => _storyStorageService.EnsureStorageFolderForCurrentUser(ct));
		}

		private async Task<StorageFolder> PerformLegacyStorageAdjustments(CancellationToken ct)
		{
			var folder = ApplicationData.Current.LocalFolder;
			var storyFolder = await folder.TryGetFolderAsync(StoryConstants.LibraryFolderName);
			var libraryFile = await folder.TryGetFileAsync(string.Format(CultureInfo.CurrentCulture, StoryConstants.LibraryFileFormat, 0));

			// Legacy layout: a shared library folder at the root of local storage. It is moved
			// under a folder named after the stored user id, only if that folder does not exist
			// yet.
			if (storyFolder != null)
			{
				var id = await GetLibraryPersister().GetUserId();

				if (!string.IsNullOrEmpty(id))
				{
					var doesFolderExist = await folder.TryGetFolderAsync(id);

					if (doesFolderExist == null)
					{
						var userStorageFolder = await folder.CreateFolderAsync(id);

						var positionsFolder = await userStorageFolder.TryGetFolderAsync(StoryConstants.ReadingPositionFolderName);

						var readingPositionFile = await (await StorageFolder.GetFolderFromPathAsync(_storagePath)).TryGetFolderAsync(StoryConstants.ReadingPositionFolderName);
						if (readingPositionFile != null)
						{
							if (positionsFolder != null)
							{
								// An existing positions folder receives the root one; otherwise
								// the root folder moves, under its own name, into the user folder.
								await readingPositionFile.MoveAsync(positionsFolder.Path);
							}
							else
							{
								await readingPositionFile.MoveAsync(userStorageFolder.Path);
							}
						}

						// The story folder moves before the library file and covers, into the new
						// per-user folder.
						await storyFolder.MoveAsync(userStorageFolder.Path);

						if (libraryFile != null)
						{
							await libraryFile.MoveAsync(userStorageFolder.Path);
						}

						const string coverExtension = ".png";
						const string oldCoverFormat = "library_{0}_cover";
						// Root .png covers are renamed to the "library_{id}_cover" form, replacing
						// any file with that name.
						foreach (var file in await folder.GetFilesAsync())
						{
							if (file.FileType != coverExtension)
							{
								continue;
							}

							var fileName = file.Name;
							if (!fileName.EndsWith(coverExtension, StringComparison.OrdinalIgnoreCase))
							{
								continue;
							}
							var coverId = fileName.Substring(0, fileName.Length - coverExtension.Length);

							await file.RenameAsync(oldCoverFormat.FormatInvariant(coverId), NameCollisionOption.ReplaceExisting);
						}

						// A fresh, empty library folder is created at the root so the lookup below
						// returns a folder.
						await folder.CreateFolderAsync(StoryConstants.LibraryFolderName);
					}
				}
			}

			var coverFiles = await (await StorageFolder.GetFolderFromPathAsync(_storagePath)).GetFilesAsync();

			// Cover files with the library prefix are moved only when the target has no file of
			// the same name, so existing copies are kept.
			foreach (var coverFile in coverFiles.Where(x => x.Name.StartsWith(StoryConstants.LibraryCoverPrefix)))
			{
				var doesFilesExist = await folder.TryGetFileAsync(coverFile.Name);

				if (doesFilesExist == null)
				{
					await coverFile.MoveAsync(folder.Path);
				}
			}

			// Returns null when no library folder exists.
			return await folder.TryGetFolderAsync(StoryConstants.LibraryFolderName);
		}

		private async Task PersistLibraryFromStorage(CancellationToken ct, UserData user)
		{
			var folder = ApplicationData.Current.LocalFolder;
			var libraryFolder = await folder.TryGetFolderAsync(StoryConstants.LibraryFolderName);

			var fileList = await libraryFolder.GetFilesAsync(CommonFileQuery.OrderByName);
			var libraryFiles = fileList.Where(x => x.FileType == StoryConstants.LibraryFileExtension);

			SortedDictionary<int, StoryData> storyList = new SortedDictionary<int, StoryData>();

			// The running index keeps stories in file-name order, then in array order within each
			// file.
			var index = 0;
			foreach (var file in libraryFiles)
			{
				byte[] buffer;
				using (var stream = await file.OpenAsync(FileAccessMode.Read))
				{
					buffer = velneNex.Umbrella.Extensions.StreamExtensions.ReadBytes(stream.AsStream());
				}
				var stories = _serializer.DeserializeFromJsonBytes<StoryData[]>(buffer);

				foreach (var story in stories)
				{
					storyList.Add(index++, story.Clone());
				}
			}

			if (storyList != null)
			{
				await PersistLibrary(ct, user, new LibraryChangesData(), storyList.Select(x => x.Value).ToArray(), 0);
			}
		}

		private async Task PersistLibraryFromWeb(CancellationToken ct, UserData user)
		{
			WebApiLibraryData library;
			if (user != null)
			{
				library = await this.GetLibraryFromServer(ct, user);
			}
			else
			{
				var stories = new StoryData[0];
				library = new WebApiLibraryData() { Stories = stories };
			}
			// The conversion runs twice; hydration acts on the first result, while persisting uses
			// library.Stories.
			await HydrateStories(library.Convert().Updated);
			await PersistLibrary(ct, user, library.Convert(), library.Stories, library.LastSyncTimestamp);
		}

		private async Task PersistLibrary(CancellationToken ct, UserData user, LibraryChangesData changes, StoryData[] libraryStories, long lastLibrarySync)
		{

			var mergedStories = libraryStories.Select(x => x.Merge(user)).ToArray();
			await _libraryPersister.ReplaceAllPersistedStories(ct, mergedStories);
			_archiveChanged.OnNext(Unit.Default);

			// The stored sync token is the server's for a library read from it (0 for one read
			// from the device's files), so the next refresh with no local files takes the
			// incremental path from there.
			await _settingsService.SetValue(LastSyncSettingsKey, lastLibrarySync.ToString()).FirstOrDefaultAsync();

			// Downloads are queued on the background scheduler and are tied to this service's
			// lifetime through _backgroundDisposable.
			ScheduleAddToDownload(mergedStories);
		}
	}
}
