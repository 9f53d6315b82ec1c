/*
 * Contract for the user's local story library and its archive. Stories move between library and
 * archive through Add, Remove, Archive and RemoveFromArchive, and the two lists report changes
 * through ObserveLibraryListChanged and ObserveArchiveListChanged as bare Unit signals. It also
 * keeps per-story reading positions, the last read book id, local cover URLs and sync state.
 * Whole-library progress is exposed as an int stream.
 */
using System;
using System.Reactive;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.Business.Contracts {
    /// <remarks/>
    public interface ILibraryService {
        /// <summary>
        /// Returns an IDisposable that the caller owns and keeps for as long as the sync should
        /// run.
        /// </summary>
        IDisposable InitialSync();
        Task<StoryData> GetStory(CancellationToken ct, string storyId);
        Task<System.IO.Stream> GetStoryPartContent(CancellationToken ct, string storyId, string partId);
        Task<StoryData[]> GetStories(CancellationToken ct);
        /// <summary>
        /// The archive is paged by offset then limit, both optional.
        /// </summary>
        Task<StoryData[]> GetStoriesInArchive(CancellationToken ct, int? offset = null, int? limit = null);
        Task UpdateStoryReadingPosition(CancellationToken ct, Solridex.Business.Entities.ReadingPosition storyReadingPosition);
        /// <summary>
        /// With silentlyIfNotAdded set (the callers' name for moving back), the stories go back to
        /// the library instead of being dropped.
        /// </summary>
        Task RemoveFromArchive(CancellationToken ct, StoryData[] stories, bool silentlyIfNotAdded = false);
        /// <summary>
        /// params lets callers pass one story or several without building an array themselves.
        /// </summary>
        Task Archive(CancellationToken ct, params StoryData[] stories);
        Task Remove(CancellationToken ct, params StoryData[] stories);
        Task Add(CancellationToken ct, params StoryData[] stories);
        IObservable<Unit> ObserveLibraryListChanged(bool observeSorting = false);
        IObservable<Unit> ObserveArchiveListChanged();
        Task<string> GetLocalCoverUrl(CancellationToken ct, StoryData story);
        IObservable<bool> GetAndObserveIsSynced(StoryData story);
        /// <summary>
        /// Filtered by story id, so a reader follows only its own story's position.
        /// </summary>
        IObservable<Solridex.Business.Entities.ReadingPosition> ObserveStoryReadingPositionChanged(string storyId);
        Task<string> GetLastReadBookId(CancellationToken ct);
        Task UpdateLastReadBookId(CancellationToken ct, string bookId);
        /// <summary>
        /// Emits the library download progress as an int percent.
        /// </summary>
        IObservable<int> GetAndObserveLibraryDownloadPercent();
        Task<bool> GetIsLibraryPersisted(CancellationToken ct);
        Task Refresh(CancellationToken ct);
    }
}
