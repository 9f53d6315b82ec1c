/*
 * Wraps the reading-list operations of a repository provider and pairs them with an in-memory
 * change stream. Each create, rename, delete, add or remove call awaits the repository first and
 * only then pushes one Unit through the subject, so subscribers hear of a change only after that
 * call completed without throwing. Read calls pass straight through and raise nothing. Disposing
 * the service tears down the subject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Contracts;
using Solridex.Business.Repositories;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Services.Contract;
using Solridex.Business.Extensions;

namespace Solridex.Business.Services
{
    /// <summary>
    /// Thin wrapper over the repository that adds a single change stream; every list-mutating call
    /// pushes a Unit to it.
    /// </summary>
    public class ReadingListService : IReadingListService, IDisposable
    {
        #region Constants and Fields

        private static readonly TimeSpan DelayBeforeChangeNotification = TimeSpan.FromSeconds(2);

        private readonly IScheduler _backgroundScheduler;
        private readonly IRepositoryProvider _repositoryProvider;
        private readonly IAuthenticationService _authenticationService;

        /// <summary>
        /// A plain subject keeps no history, so a subscriber sees only changes raised after it
        /// subscribes; OnNext delivers to observers on whatever thread resumes after the repository
        /// await.
        /// </summary>
        private readonly ISubject<Unit> _readingListChanged;
        private readonly CompositeDisposable _subscriptions = new CompositeDisposable();

        #endregion

        #region Constructors

        public ReadingListService(IRepositoryProvider repositoryProvider, IAuthenticationService authenticationService, IScheduler backgroundScheduler)
        {
            _backgroundScheduler = backgroundScheduler;
            _repositoryProvider = repositoryProvider.Validation().NotNull("repositoryProvider");
            _authenticationService = authenticationService.Validation().NotNull("authenticationService");

            // Registering the subject with _subscriptions ties its lifetime to Dispose.
            _readingListChanged = new Subject<Unit>().DisposeWith(_subscriptions);
        }

        #endregion


        #region IReadingListService

        public async Task<ReadingListOperationResultData> AddStoriesToReadingList(CancellationToken ct, string[] storyIds, string listId)
        {
            var addToReadingListResult = await _repositoryProvider.AddStoriesToReadingList(ct, listId, storyIds);

            _readingListChanged.OnNext();

            return addToReadingListResult;
        }

        public async Task<ReadingListOperationResultData[]> AddStoriesToReadingLists(CancellationToken ct, string[] storyIds, string[] listIds)
        {
            var results = new List<ReadingListOperationResultData>();
            // Lists are handled one at a time, each awaiting its own repository call; if the third
            // of five throws, the first two additions stand but no notification is raised.
            foreach (var listId in listIds.Safe())
            {
                results.Add(await _repositoryProvider.AddStoriesToReadingList(ct, listId, storyIds));
            }

            // One notification covers all lists, and it is raised even when listIds yields nothing
            // and the returned array is empty.
            _readingListChanged.OnNext();

            return results.ToArray();
        }

        public async Task<StoriesOperationResultData> AddStoryToReadingLists(CancellationToken ct, string storyId, string[] listIds)
        {
            var addToReadingListResult = await _repositoryProvider.AddStoryToReadingLists(ct, storyId, listIds);

            _readingListChanged.OnNext();

            return addToReadingListResult;
        }

        public async Task<ReadingListData> Create(CancellationToken ct, string listName)
        {
            var createdReadingList = await _repositoryProvider.CreateReadingList(ct, listName);

            _readingListChanged.OnNext();

            return createdReadingList;
        }

        public async Task<ReadingListOperationResultData> Delete(CancellationToken ct, string listId)
        {
            var deleteListResult = await _repositoryProvider.DeleteReadingList(ct, listId);

            // Delete raises the change notification after the repository call succeeds, and so do
            // create, add, rename and story removal.
            _readingListChanged.OnNext();

            return deleteListResult;
        }

        public async Task<ReadingListData> Rename(CancellationToken ct, string listId, string newName)
        {
            var updatedReadingList = await _repositoryProvider.UpdateReadingList(ct, listId, newName);

            _readingListChanged.OnNext();

            return updatedReadingList;
        }

        public async Task<ReadingListsData> GetForUser(CancellationToken ct, string userName)
        {
            return await _repositoryProvider.GetReadingLists(ct, userName);
        }

        public async Task<ReadingListsData> GetForCurrentUser(CancellationToken ct)
        {
            // Two sequential awaits: resolve the signed-in user, then load lists by SafeUsername
            // rather than a raw user name.
            var currentUser = await _authenticationService.GetCurrentUser(ct);

            return await GetForUser(ct, currentUser.SafeUsername);
        }

        public async Task<ReadingListsData> GetByUrl(CancellationToken ct, string url)
        {
            return await _repositoryProvider.GetReadingListsByUrl(ct, url);
        }

        public async Task<StoriesData> GetStories(CancellationToken ct, string listId)
        {
            return await _repositoryProvider.GetStoriesFromReadingList(ct, listId, null);
        }

        /// <summary>
        /// Removes a list of stories from the reading list
        /// </summary>
        /// <param name="listId">The ID of the list to remove from.</param>
        /// <param name="ct">The CancellationToken for the request</param>
        /// <param name="storyIds">A params array of story ids to remove from the list</param>
        public async Task<ReadingListOperationResultData> DeleteStories(CancellationToken ct, string listId, params string[] storyIds)
        {
            // Called with no story ids, params supplies an empty array, which is still forwarded
            // and still triggers a notification below.
            var deleteStoriesResult = await _repositoryProvider.DeleteStoriesFromReadingList(ct, listId, storyIds);

            _readingListChanged.OnNext();
            
            return deleteStoriesResult;
        }

        public IObservable<Unit> ObserveReadingListsChanged()
        {
            // Every call returns the same subject, so all callers share one stream.
            return _readingListChanged;
        }

        public Task<ReadingListData> GetById(CancellationToken ct, string listId)
        {
            // Unlike the other methods this one is not async and hands back the repository task
            // directly; no notification is raised.
            return _repositoryProvider.GetReadingList(ct, listId, null);
        }

        public void Dispose()
        {
            // This disposes the subject too, so a mutating call made afterwards would do its
            // repository work and then fail at OnNext.
            _subscriptions.Dispose();
        }

        #endregion
    }
}
