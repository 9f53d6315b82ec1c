/*
 * Wraps one StoryData as a library list item whose cover, manage-mode flag, reading position,
 * selection and sync state are dynamic properties, all declared once in the constructor. Reading
 * position and sync state come from the library business service as observables, and the cover is
 * fetched asynchronously with a cancellation token. Whenever manage mode reports false, the
 * selection is pushed back to false. Equality and hashing use only the story id.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Reactive.Linq;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Business.Extensions;
using Solridex.Presentation.Content;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using velneNex.Umbrella.Presentation.Light;
using System.Reactive.Threading.Tasks;

namespace Solridex.Presentation.Content.Library
{
    public class LibraryItemViewModel : ViewModelBase
    {
        /// <summary>
        /// Equality key holding only the story id, so two items over the same story compare equal
        /// and hash alike whatever their selection or sync state.
        /// </summary>
        private static readonly Func<LibraryItemViewModel, object[]> Fields = obj => new object[] { obj.Story.Id };

        /// <summary>
        /// Passing isInLibrary as false makes the sync state a constant false instead of observing
        /// the library.
        /// </summary>
        public LibraryItemViewModel(StoryData story, bool isInLibrary = true)
        {
            Story = story;

            //Observes properties of Business.Contracts.StoryData and exposes them as properties of this view model
            Build(b => b.Properties(pb => pb
                .Attach("Cover", ct => GetStoryCover(ct, story))
                .Attach("IsInManageMode", () => this.Services().MemorySettings.GetAndObserveIsInManageMode().Do(ResetSelection))
                .Attach(CurrentReadingPosition, () => GetAndObserveReadingPosition(story))
                .Attach(IsSelected, () => false)
                .Attach(IsSynced, () => GetAndObserveIsSynced(story, isInLibrary))));
        }

        private IObservable<LibraryItemReadingPosition> GetAndObserveReadingPosition(StoryData story)
        {
            // StartWith first emits the story's stored position (null when it has none) on the
            // default scheduler, then each change the library reports; every value is paired with
            // the story.
            return this.BusinessServices().Library.ObserveStoryReadingPositionChanged(story.Id)
                .StartWith(() => story.ReadingPosition?.ToBusinessReadingPosition(story.Id), Schedulers.Default)
                .Select(readingPosition => new LibraryItemReadingPosition(readingPosition, story));
        }

        public StoryData Story { get; }

        public IDynamicProperty<bool> IsSelected => this.GetProperty<bool>(nameof(IsSelected));

        private IDynamicProperty<bool> IsSynced => this.GetProperty<bool>(nameof(IsSynced));

        private IDynamicProperty<LibraryItemReadingPosition> CurrentReadingPosition => this.GetProperty<LibraryItemReadingPosition>(nameof(CurrentReadingPosition));

        private IDynamicProperty<double> TotalStoryReadingProgress => this.GetProperty<double>(nameof(TotalStoryReadingProgress));

        private async Task<string> GetStoryCover(CancellationToken ct, StoryData story)
        {
            return await this.BusinessServices().Library.GetLocalCoverUrl(ct, story);
        }

        public async Task<bool> GetIsSynced(CancellationToken ct)
        {
            return await IsSynced;
        }

        private IObservable<bool> GetAndObserveIsSynced(StoryData story, bool isInLibrary)
        {
            if (!isInLibrary)
            {
                // Items outside the library emit a single false and never query sync state.
                return Observable.Return(false, Schedulers.Default);
            }

            return this.BusinessServices().Library.GetAndObserveIsSynced(story);
        }

        /// <summary>
        /// Only a false value acts; entering manage mode leaves the selection untouched.
        /// </summary>
        private void ResetSelection(bool isIsManage)
        {
            if (!isIsManage)
            {
                IsSelected.Value.OnNext(false);
            }
        }

        public async Task<ReadingPosition> GetCurrentReadingPosition(CancellationToken ct)
        {
            LibraryItemReadingPosition currentReadingPosition = await CurrentReadingPosition;

            return currentReadingPosition.ReadingPosition;
        }

        public override int GetHashCode()
        {
            return EqualityExtensions.Equality(this).GetHashCode(Fields);
        }

        public override bool Equals(object obj)
        {
            return EqualityExtensions.Equality(this).Equal(obj, Fields);
        }
    }
}
