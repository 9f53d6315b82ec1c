/*
 * Keeps the story library as one serialized file through the storage persister base, and tells
 * subscribers whenever a write produced a result. Every write goes through ChangePersistedStories,
 * which runs an operation against this persister. When the operation returns a non-null array, it
 * either flags the caller's transaction or pushes to the subject directly. Add, remove and update
 * rewrite the whole stored array through the base Update and match stories by id, ignoring case. A
 * transaction made by CreateChangeTransaction moves the notification into its own callback.
 */
namespace Solridex.Business.Persistence
{
    using velneNex.Umbrella;
    using velneNex.Umbrella.Equality;
    using velneNex.Umbrella.Extensions;
    using velneNex.Umbrella.Patterns.Persistence;
    using velneNex.Umbrella.Patterns.Serialization;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reactive;
    using System.Reactive.Linq;
    using System.Reactive.Subjects;
    using System.Threading;
    using System.Threading.Tasks;
    using Windows.Storage;
    using Solridex.Business.Contracts;

    public class StoryDataPersister : StorageDataPersister<StoryData[]>, IDisposable
    {
        #region privatemembers
        // Subject containing updates whenever the persisted story updates
        private readonly Subject<Unit> _storiesChanged;
        /// <summary>
        /// Name of the file the base class reads and writes inside the root folder.
        /// </summary>
        private const string TargetFileName = "library";
        /// <summary>
        /// The same folder function is handed to the base; it is kept here as well so GetUserId can
        /// read the folder's name.
        /// </summary>
        private readonly Func<CancellationToken, Task<StorageFolder>> _rootFolder;
        #endregion

        #region Constructor
        public StoryDataPersister(ISerializer serializer, Func<CancellationToken, Task<StorageFolder>> rootFolder)
            : base(serializer, TargetFileName, rootFolder, 3)
        {
            _storiesChanged = new Subject<Unit>();
            _rootFolder = rootFolder;
        }
        #endregion

        public ChangeTransaction CreateChangeTransaction()
        {
            // The callback gets whether any change was recorded; observers are told only when it
            // is true.
            return new ChangeTransaction(hasChanges =>
            {
                if (hasChanges)
                {
                    StoriesChanged();
                }
            });
        }

        public IObservable<Unit> ObserveStoriesChanged()
        {
            // The subject itself is returned, so subscribers see only changes pushed after they
            // subscribe; nothing is replayed.
            return _storiesChanged;
        }

        public void StoriesChanged()
        {
            _storiesChanged.OnNext();
        }

        #region Async Methods

        private async Task ChangePersistedStories(CancellationToken ct, Func<CancellationToken, IDataPersister<StoryData[]>, Task<StoryData[]>> performPersistenceOperation, ChangeTransaction transaction = null)
        {
            // Passing this lets the operation call the base Save, Remove or Update on the same
            // file.
            var persistedStories = await performPersistenceOperation(ct, this);

            // A null result raises no notification, while any array, even an empty one, counts as
            // a change.
            if (persistedStories != null)
            {
                if (transaction != null)
                {
                    transaction.HasChanges();
                }
                else
                {
                    StoriesChanged();
                }
            }
        }

        public async Task ReplaceAllPersistedStories(CancellationToken ct, StoryData[] storiesToPersist)
        {
            await ChangePersistedStories(ct, async (ct2, p) =>
            {
                await p.Save(ct2, storiesToPersist);

                return storiesToPersist;
            });
        }

        public async Task RemoveAllPersistedStories(CancellationToken ct)
        {
            await ChangePersistedStories(ct, async (ct2, p) =>
            {
                await p.Remove(ct2);

                // An empty array rather than null is returned so that removing everything still
                // notifies observers.
                return new StoryData[0];
            });
        }

        #region private helper methods

        private async Task ModifyPersistedStories(CancellationToken ct, DataPersisterUpdater<StoryData[]> applyModifications, ChangeTransaction transaction = null)
        {
            await ChangePersistedStories(ct, (ct2, p) => p.Update(ct2, applyModifications), transaction);
        }

        #endregion // private helper methods

        public async Task RemoveFromPersistedStore(CancellationToken ct, ChangeTransaction transaction, params string[] removedStoriesIds)
        {
            // With null or no ids, nothing is written and nobody is notified.
            if (removedStoriesIds?.Length > 0)
            {
                await ModifyPersistedStories(ct, stories =>
                    {
                        // Example: stored ids "A", "b", "C" and removed id "B" leave "A" and "C",
                        // since the comparison ignores case.
                        return stories.Safe()
                            .Where(story => !removedStoriesIds.Safe().Contains(story.Id, StringComparer.OrdinalIgnoreCase))
                            .ToArray();
                    },
                    transaction);
            }
        }

        public async Task AddToPersistedStore(CancellationToken ct, ChangeTransaction transaction, params StoryData[] addedStories)
        {
            if (addedStories?.Length > 0)
            {
                await ModifyPersistedStories(ct, stories =>
                    {
                        // The new stories are appended after the stored ones with no id check, so
                        // an id already stored would appear twice.
                        return stories.Safe().Concat(addedStories.Safe()).ToArray();
                    },
                    transaction);
            }
        }

        public async Task UpdatePersistedStore(CancellationToken ct, ChangeTransaction transaction, params StoryData[] updatedStories)
        {
            if (updatedStories?.Length > 0)
            {
                await ModifyPersistedStories(ct, stories => GetPersistedStoriesAfterUpdate(stories, updatedStories), transaction);
            }
        }

        /// <summary>
        /// Removes every story of the library.
        /// </summary>
        public Task ClearLibrary(CancellationToken ct)
        {
            return RemoveAllPersistedStories(ct);
        }

        /// <summary>
        /// The archive is not kept on the device, so only the library changes: observers are told
        /// (through the transaction when there is one) so they read the stories again.
        /// </summary>
        public Task RemoveFromArchivePersistedStore(CancellationToken ct, ChangeTransaction transaction, params StoryData[] stories)
        {
            // Nothing is written here; a non-empty argument only produces the change signal.
            if (stories?.Length > 0)
            {
                if (transaction != null)
                {
                    transaction.HasChanges();
                }
                else
                {
                    StoriesChanged();
                }
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// The id of the user whose library this is: the name of the user's storage folder.
        /// </summary>
        public async Task<string> GetUserId()
        {
            var folder = await _rootFolder(CancellationToken.None);
            // A null folder gives a null id.
            return folder?.Name;
        }

        public async Task UpdateStoryReadingPosition(CancellationToken ct, StoryData updatedStory)
        {
            // Passing ChangeTransaction.Empty rather than null sends the change flag to that
            // transaction instead of calling StoriesChanged directly.
            await ModifyPersistedStories(ct, stories => GetPersistedStoriesAfterUpdate(stories, new StoryData[] { updatedStory }), ChangeTransaction.Empty);
        }

        #region private helper methods

        private StoryData[] GetPersistedStoriesAfterUpdate(StoryData[] persistedStories, StoryData[] updatedStories)
        {
            // Stories count as equal when their ids match, ignoring case.
            IEqualityComparer<StoryData> storyDataIdComparer = FuncEqualityComparer<StoryData>.Create(s => s.Id, StringComparer.OrdinalIgnoreCase);

            // Intersect keeps the elements of updatedStories, so the new versions replace the
            // stored ones. Example: stored [A1, B1] and updated [b2, C2] give modify [b2] and add
            // [C2].
            var persistedStoriesToModify = updatedStories.Safe().Intersect(persistedStories.Safe(), storyDataIdComparer).ToArray();
            var newStoriesToAdd = updatedStories.Safe().Where(updatedStory => !persistedStoriesToModify.Contains(updatedStory, storyDataIdComparer)).ToArray();

            // Continuing the example: A1 stays, B1 becomes b2 in its original slot, and C2 is
            // appended, giving [A1, b2, C2].
            return persistedStories.Safe()
                .Select(story => persistedStoriesToModify.FirstOrDefault(s => s.Id.Equals(story.Id, StringComparison.OrdinalIgnoreCase)) ?? story)
                .Concat(newStoriesToAdd)
                .ToArray();
        }
        #endregion // private helper methods
        #endregion

        #region IDisposable

        public void Dispose()
        {
            // After disposal, further StoriesChanged calls throw ObjectDisposedException from the
            // subject.
            _storiesChanged.Dispose();
        }
        #endregion
    }
}
