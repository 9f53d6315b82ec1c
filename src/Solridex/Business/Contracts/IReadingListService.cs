/*
 * Contract for reading lists: fetching them for a user, for the current user or from a URL,
 * creating, renaming and deleting them, and adding or removing stories. ObserveReadingListsChanged
 * emits a bare Unit signal, so lists are fetched again after it fires.
 */
using System;
using System.Reactive;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.Business.Contracts {
    /// <remarks/>
    public interface IReadingListService {
        Task<ReadingListsData> GetForUser(CancellationToken ct, string userName);
        Task<ReadingListData> Create(CancellationToken ct, string listName);
        /// <summary>
        /// Puts one story into several lists, whereas AddStoriesToReadingList puts several stories
        /// into one list.
        /// </summary>
        Task<StoriesOperationResultData> AddStoryToReadingLists(CancellationToken ct, string storyId, string[] listIds);
        Task<ReadingListOperationResultData> AddStoriesToReadingList(CancellationToken ct, string[] storyIds, string listId);
        /// <summary>
        /// Adds every story to every list, one list after the other; one result per list.
        /// </summary>
        Task<ReadingListOperationResultData[]> AddStoriesToReadingLists(CancellationToken ct, string[] storyIds, string[] listIds);
        Task<ReadingListOperationResultData> Delete(CancellationToken ct, string listId);
        Task<ReadingListData> Rename(CancellationToken ct, string listId, string newName);
        Task<ReadingListsData> GetForCurrentUser(CancellationToken ct);
        Task<ReadingListsData> GetByUrl(CancellationToken ct, string url);
        Task<StoriesData> GetStories(CancellationToken ct, string listId);
        /// <summary>
        /// params accepts one or more story ids to remove from the given list.
        /// </summary>
        Task<ReadingListOperationResultData> DeleteStories(CancellationToken ct, string listId, params string[] storyIds);
        IObservable<Unit> ObserveReadingListsChanged();
        /// <summary>
        /// Fetches a single list by its id.
        /// </summary>
        Task<ReadingListData> GetById(CancellationToken ct, string listId);
    }
}
