/*
 * Drives the reading page of one story. It turns the story's parts into a flat list of reading
 * items and end-of-part interstitials, tracks which item is selected, and keeps votes, reading
 * progress and navigation buttons in step with that selection. GetStory builds the list when the
 * Items property loads, picks the starting item from a reading position, and seeds the shared
 * votes subject. Nearly every other observable is derived from the SelectedPart property. Slider
 * changes are throttled and may move the selection to another split item of the same part, while
 * progress changes of the selected item are throttled and saved. Loading, unloading and app
 * visibility changes send start and stop notifications and save the position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using ApplicationFramework.Extensions;
using velneNex.Umbrella;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Equality;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Web.Query.Cache;
using Solridex.Business;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Business.Extensions;
using Solridex.Presentation.Activities;
using ApplicationFramework.Entities;

namespace Solridex.Presentation.Content.Story
{
    /// <summary>
    /// Keeps all reading-page behaviour in one view model. The members share the SelectedPart
    /// property, the manual-selection subject and the votes subject, so state created in the
    /// constructor is passed to the methods that need it.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("velnenex.Usage", "NV2004", Justification = "Central page of the app, no splitting")]
    public class StoryReadingViewModel : ViewModelBase
    {
        /// <summary>
        /// Tolerance for deciding that a progress value sits at an item's start or end in the
        /// Previous and Next button checks, as a fraction of a part's full progress range of 0 to
        /// 1.
        /// </summary>
        private const double MinimumButtonLimitsDistance = 0.001;
        /// <summary>
        /// Parts whose Length is below 25000 are shown as one item; at 25000 or more they are
        /// split.
        /// </summary>
        private const int SplitThresholdLength = 25000;
        /// <summary>
        /// Length per split item; the item count is Length / 20000 + 1, so a part of length 45000
        /// becomes 3 items and one of length 25000 becomes 2.
        /// </summary>
        public const int SplitLength = 20000;

        /// <summary>
        /// Emits whenever the picker or the slider changes the selection, so
        /// GetAndObserveSelectedPartIndex can push a null index before the new selection arrives.
        /// </summary>
        private readonly Subject<Unit> _manualPartSelectionSubject;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("velnenex.Usage", "NV0059", Justification = "Story Parts and Interstitials are intermixed when presented to the view")]
        public StoryReadingViewModel()
        {
            _manualPartSelectionSubject = new Subject<Unit>().DisposeWith(Subscriptions);
            // Vote states keyed by part id. It is seeded with an empty dictionary so that
            // ToggleVote's FirstAsync and ObserveIsSelectedPartVoted have a value before GetStory
            // replaces it with the service's answer. Parts missing from the dictionary fall back
            // to their own IsVoted flag.
            var votesSubject = new ReplayOneSubject<IDictionary<int, bool>>(Schedulers.Default).DisposeWith(Subscriptions);
            votesSubject.OnNext(new Dictionary<int, bool>());

            // Is tied to the LocalReadingProgress property and is also handed to
            // SubscribeToReadingProgressChanges, where ObservePageProgress listens to it after the
            // first load.
            var sliderReadingProgressChanges = new Subject<double>().DisposeWith(Subscriptions);

            // Items runs GetStory when it loads, IsManuallySliding starts false, and SelectedPart
            // starts null until GetStory sets it.
            Build(b => b
                .Children(
                    cb => cb.Add(
                        "StoryReadingPreferences",
                        new StoryReadingPreferencesViewModel()))
                .Properties(
                    p => p.AttachViewActivityCommands()
                    .AttachAvvm<ViewModelBase[]>(
                        Items.Name,
                        avvmBuilder => avvmBuilder
                            .Execute(ct => GetStory(ct, votesSubject))
                            .NoCache()
                            .RefreshCachePolicy(CachePolicy.MemoryElseDownload))
                    .Attach(
                        IsReading,
                        ObserveSelectedPartForReading)
                    .Attach(
                        IsManuallySliding,
                        () => false)
                    .Attach(
                        "IsStoryReadingPreferencesVisible",
                        ObserveReadingAndSlidingForPreferences)
                    .Attach(
                        SelectedPart,
                        () => (ViewModelBase)null)
                    .Attach(
                        "ReadingMode",
                        () => this.Services().Settings.GetAndObserveReadingMode())
                    .Attach(
                        IsSelectedPartVoted,
                        () => ObserveIsSelectedPartVoted(votesSubject))
                    .Attach(
                        "LocalReadingProgress",
                        ObserveSelectedPartReadingProgress,
                        () => sliderReadingProgressChanges)
                    .Attach(
                        "IsLocalReadingProgressVisible",
                        GetAndObserveIsLocalReadingProgressVisible)
                    .Attach(
                        "CanShowNextButton",
                        GetAndObserveCanShowNextButton)
                    .Attach(
                        "CanShowPreviousButton",
                        GetAndObserveCanShowPreviousButton)
                    .AttachUserCommand(
                        "PickPart",
                        PickStoryPart)
                   .AttachUserCommand(
                        "Share",
                        ct => this.ShareStory(ct, Story))
                    .AttachUserCommand(
                        "Vote",
                        ct => ToggleVote(ct, votesSubject))
                    .AttachAddToCommand(new[] { Story.Id }))
                .LoadedUnloaded(
                    InitializeLoadedSubscriptions,
                    InitializeUnloadedSubscriptions)
                .Loaded((ct, isFirstLoad) => SubscribeToReadingProgressChanges(ct, isFirstLoad, sliderReadingProgressChanges)));
        }

        /// <summary>
        /// Comes from the navigation parameters, looked up by type, and is fetched again on every
        /// access.
        /// </summary>
        Solridex.Business.Contracts.StoryData Story
        {
            get
            {
                return this.GetParameter<StoryData>();
            }
        }

        /// <summary>
        /// When true, the first load skips the start notification, visibility tracking, last-read
        /// update and tile refresh, and the flag is passed to the vote query and to every part
        /// item.
        /// </summary>
        public bool IsPreview
        {
            get { return this.GetParameter<bool>("IsPreview"); }
        }

        IDynamicProperty<bool> IsReading
        {
            get { return this.GetProperty<bool>(); }
        }

        IDynamicProperty<bool> IsManuallySliding
        {
            get { return this.GetProperty<bool>(); }
        }

        IDynamicProperty<bool> IsSelectedPartVoted
        {
            get { return this.GetProperty<bool>(); }
        }

        IDynamicProperty<ViewModelBase> SelectedPart
        {
            get { return this.GetProperty<ViewModelBase>(); }
        }

        IDynamicProperty<IAsyncValueViewModel<ViewModelBase[]>> Items
        {
            get { return this.GetProperty<IAsyncValueViewModel<ViewModelBase[]>>(); }
        }

        /// <summary>
        /// Runs its work only on the first load of a non-preview page. Tile errors are logged and
        /// swallowed so a failed refresh does not fail the load. The two notification steps use
        /// CancellationToken.None, so ct does not cut them short.
        /// </summary>
        private async Task InitializeLoadedSubscriptions(CancellationToken ct, bool firstLoad)
        {
            if (!IsPreview && firstLoad)
            {
                await NotifyReadingStarted(CancellationToken.None);

                await SubscribeToApplicationVisibility(CancellationToken.None);

                await this.BusinessServices().Library.UpdateLastReadBookId(ct, Story.Id);

                try
                {
                    await this.Services().Tiles.UpdateTiles().ToTask(ct);
                }
                catch (Exception ex)
                {
                    this.Log().Error("An error occurred when updating the Tiles Service", ex);
                }
            }
        }

        /// <summary>
        /// On every unload, saves the current position before sending the stop notification; both
        /// ignore cancellation.
        /// </summary>
        private async Task InitializeUnloadedSubscriptions(CancellationToken ct)
        {
            await SaveReadingPosition(CancellationToken.None);
            await NotifyReadingStopped(CancellationToken.None);
        }

        /// <summary>
        /// Repeated visibility values are collapsed, and each change runs
        /// NotifyApplicationVisbility. An error ends the subscription after
        /// SyncReadingPositionOnApplicationSuspended logs it.
        /// </summary>
        private async Task SubscribeToApplicationVisibility(CancellationToken ct)
        {
            this.Services()
                .ApplicationState
                .ApplicationVisibilityObservable
                .DistinctUntilChanged()
                .SelectManyDisposePrevious(NotifyApplicationVisbility)
                .Subscribe(_ => { }, SyncReadingPositionOnApplicationSuspended)
                .DisposeWith(Subscriptions);
        }

        /// <summary>
        /// Starts as true and yields true again each time an interstitial becomes the selection;
        /// this source never yields false.
        /// </summary>
        private IObservable<bool> ObserveSelectedPartForReading()
        {
            return SelectedPart.Value
                .OfType<StoryInterstitialItemViewModel>()
                .Select(_ => true)
                .StartWith(Schedulers.Default, true);
        }

        /// <summary>
        /// Starts false and yields false each time the page is reading and the user is not sliding;
        /// nothing here sets it to true.
        /// </summary>
        private IObservable<bool> ObserveReadingAndSlidingForPreferences()
        {
            return IsReading.Value
                .CombineLatest(IsManuallySliding.Value, (isReading, isManuallySliding) => isReading && !isManuallySliding)
                .WhereTrue()
                .Select(_ => false)
                .StartWith(Schedulers.Default, false);
        }

        private async Task NotifyReadingStarted(CancellationToken ct)
        {
            await this.BusinessServices().Prometheus.NotifyStartedReading(ct, Story);
        }

        /// <summary>
        /// Reports the part the reader is on with its progress. With an interstitial selected, that
        /// is the last split item of the part the interstitial follows. With no usable selection it
        /// only logs.
        /// </summary>
        private async Task NotifyReadingStopped(CancellationToken ct)
        {
            var currentPart = await GetCurrentPart(ct);

            if (currentPart != null)
            {
                var progressAsDouble = await currentPart.GetReadingProgress(ct);
                await this.BusinessServices().Prometheus.NotifyStoppedReading(ct, Story.Id, currentPart.Part.Id, progressAsDouble);
            }
            else
            {
                this.Log().ErrorIfEnabled(() => "SelectedPart is null!");
                return;
            }
        }

        /// <summary>
        /// Restarts for each newly selected part item and reports its vote from the latest
        /// dictionary, falling back to the part's IsVoted. Selecting an interstitial emits nothing,
        /// so the previous value stays.
        /// </summary>
        private IObservable<bool> ObserveIsSelectedPartVoted(IObservable<IDictionary<int, bool>> votesSource)
        {
            return GetAndObserveSelectedPartItem()
                .SelectManyDisposePrevious(part => votesSource.
                        Select(votes => votes.GetValueOrDefault(part.Part.Id, part.Part.IsVoted)));
        }

        /// <summary>
        /// Does nothing unless a part item is selected. The vote is flipped on the service first.
        /// The local dictionary is changed and re-emitted only when the response reports success,
        /// so a failed call leaves the shown vote unchanged. The same dictionary instance is
        /// mutated and pushed again.
        /// </summary>
        private async Task ToggleVote(CancellationToken ct, ISubject<IDictionary<int, bool>> votesSubject)
        {
            var part = (await SelectedPart) as StoryPartItemViewModel;

            if (part == null)
            {
                return;
            }

            var votes = await votesSubject.FirstAsync(ct);
            var isVoted = votes.GetValueOrDefault(part.Part.Id, part.Part.IsVoted);

            var response = await this.BusinessServices().Story.ChangeVote(ct, Story.Id, part.Part.Id.ToStringInvariant(), !isVoted);
            if (response != null && response.IsSuccess)
            {
                votes[part.Part.Id] = !isVoted;
                votesSubject.OnNext(votes);
            }
        }

        /// <summary>
        /// Follows the reading progress of whichever part item is selected, switching streams on
        /// each new selection.
        /// </summary>
        private IObservable<double> ObserveSelectedPartReadingProgress()
        {
            return GetAndObserveSelectedPartItem()
                .SelectManyDisposePrevious(part => part.GetAndObserveReadingProgress());
        }

        /// <summary>
        /// True only while a part item is selected; an interstitial or null gives false.
        /// </summary>
        private IObservable<bool> GetAndObserveIsLocalReadingProgressVisible()
        {
            return SelectedPart.Value.Select(item => item is StoryPartItemViewModel);
        }

        /// <summary>
        /// Saves with the flag false for the current part item, with an interstitial resolved to
        /// its part's last item; does nothing when there is none.
        /// </summary>
        private async Task SaveReadingPosition(CancellationToken ct)
        {
            var currentPart = await GetCurrentPart(ct);

            if (currentPart != null)
            {
                await currentPart.SaveReadingProgress(ct, false);
            }
        }

        /// <summary>
        /// An interstitial resolves to the last item of its part, a part item to itself, and
        /// anything else to null.
        /// </summary>
        private async Task<StoryPartItemViewModel> GetCurrentPart(CancellationToken ct)
        {
            var part = await SelectedPart;

            if (part != null && part is StoryInterstitialItemViewModel)
            {
                return await GetStoryPartItem(ct, ((StoryInterstitialItemViewModel)part).Part.Id, endOfPart: true);
            }

            return part as StoryPartItemViewModel;
        }

        private async Task<ReadingPosition> GetReadingPosition(CancellationToken ct, StoryData story)
        {
            var readingPosition = this.GetParameter<ReadingPosition>("ReadingPosition");

            // If a reading position wasn't specified in the navigation parameters (for example, the user started reading through a
            // smart tile or the store was being shown), we have to get it from the service again.
            if (readingPosition == null)
            {
                // A missing library entry and a missing position both give null through the ?.
                // chain, which lets the next fallback run.
                readingPosition = (await this.BusinessServices().Library.GetStory(ct, story.Id))?.ReadingPosition?.ToBusinessReadingPosition(story.Id);
            }

            // If the reading position wasn't provided on the navigation parameters through search or other mechanism,
            // extract the reading position from the story if it is available.
            if (readingPosition == null)
            {
                readingPosition = story.ReadingPosition?.ToBusinessReadingPosition(story.Id);
            }

            return readingPosition;
        }

        /// <summary>
        /// Maps part id to vote state from the service. A null response or null Parts is passed
        /// through Safe() before the dictionary is built. Duplicate part ids would make
        /// ToDictionary throw.
        /// </summary>
        private async Task<IDictionary<int, bool>> GetVoteStatusForAllParts(CancellationToken ct, string storyId)
        {
            var storyData = await this.BusinessServices().Story.GetHasVotedForAllParts(ct, storyId, IsPreview);

            return (storyData?.Parts)
                .Safe()
                .ToDictionary(data => data.Id, data => data.IsVoted);
        }

        /// <summary>
        /// Builds the item list for the Items property. As side effects, it publishes the service's
        /// vote states and sets the initial selection.
        /// </summary>
        private async Task<ViewModelBase[]> GetStory(CancellationToken ct, ISubject<IDictionary<int, bool>> voteSubject)
        {
            var story = Story;
            var readingPosition = await GetReadingPosition(ct, story);
            var votesForAllParts = await GetVoteStatusForAllParts(ct, story.Id);
            voteSubject.OnNext(votesForAllParts);

            var idOfTargetedPart = readingPosition?.PartId;
            var readingProgressOfTargetedPart = readingPosition?.Progress;

            // realIndex is the index that the next part's first item gets. Each part advances it
            // by its item count plus one for its interstitial. A first part of length 45000 takes
            // indices 0 to 2 with its interstitial at 3, and the next part starts at 4.
            var realIndex = 0;
            var result = story.Parts.Safe().SelectMany((partData, partItemIndex) =>
                {
                    var parts = CreateParts(partData, story, realIndex, readingPosition);
                    realIndex += parts.Length + 1;

                    return parts.OfType<ViewModelBase>().Concat(CreateInterstitial(partData, story, realIndex - 1)).ToArray();
                })
                .ToArray();

            // With a target part, the predicate wants the item of that part whose start-to-end
            // range contains the saved progress, or any item of that part when progress is null. A
            // progress of exactly 1/3 on a part split into thirds fits both the first and second
            // item, and the first one is taken.
            if (idOfTargetedPart != null)
            {
                SelectedPart.Value.OnNext(
                    result
                    .OfType<StoryPartItemViewModel>()
                    .FirstMatchOrFirstOrDefault(part =>
                        part.Part.Id == idOfTargetedPart &&
                        (readingProgressOfTargetedPart == null || part.StartOfPartReadingProgress <= readingProgressOfTargetedPart && part.EndOfPartReadingProgress >= readingProgressOfTargetedPart)));
            }
            else
            {
                // Without a target part, the first item in the list is selected, or null when the
                // story has no parts.
                SelectedPart.Value.OnNext(result.FirstOrDefault());
            }

            return result;
        }

        /// <summary>
        /// Chooses one whole item or several split items by SplitThresholdLength; nextIndex is the
        /// index of the first created item.
        /// </summary>
        StoryPartItemViewModel[] CreateParts(PartData partData, StoryData storyData, int nextIndex, ReadingPosition readingPosition)
        {
            if (partData.Length < SplitThresholdLength)
            {
                return new[]
                {
                    CreateCompletePart(partData, storyData, nextIndex, readingPosition)
                };
            }
            else
            {
                return CreateSplitParts(partData, storyData, nextIndex, readingPosition);
            }
        }

        /// <summary>
        /// A whole part covers the progress range 0 to 1. Its initial progress is the saved
        /// progress only when the reading position names this part, and 0 otherwise.
        /// </summary>
        private StoryPartItemViewModel CreateCompletePart(PartData partData, StoryData storyData, int index, ReadingPosition readingPosition)
        {
            return this.CreateItemViewModelTracked(() => new StoryPartItemViewModel(
                                                            storyData.Id,
                                                            partData,
                                                            index,
                                                            0,
                                                            1,
                                                            partData.Length,
                                                            readingPosition?.PartId == partData.Id ? readingPosition.Progress ?? 0 : 0,
                                                            IsReading.Value,
                                                            IsManuallySliding.Value,
                                                            GetAndObserveSelectedPartIndex(),
                                                            IsPreview));
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("velnenex.Usage", "NV2005", Justification = "Complex ctor, refactoring postponed.")]
        private StoryPartItemViewModel[] CreateSplitParts(PartData partData, StoryData storyData, int nextIndex, ReadingPosition readingPosition)
        {
            // Each split item covers an equal slice of the part's progress range. With 3 items the
            // slices are 0 to 1/3, 1/3 to 2/3 and 2/3 to 1, and inner index i gets index nextIndex
            // + i. Every slice receives the same whole-part initial progress.
            var splitCount = partData.Length / SplitLength + 1;
            var fraction = 1.0 / splitCount;
            var result = Enumerable
                .Range(0, splitCount)
                .Select(innerIndex => this.CreateItemViewModelTracked(() => new StoryPartItemViewModel(
                                                 storyData.Id,
                                                 partData,
                                                 nextIndex + innerIndex,
                                                (fraction * innerIndex),
                                                 fraction * innerIndex + fraction,
                                                 partData.Length,
                                                 readingPosition?.PartId == partData.Id ? readingPosition.Progress ?? 0 : 0,
                                                 IsReading.Value,
                                                 IsManuallySliding.Value,
                                                 GetAndObserveSelectedPartIndex(),
                                                 IsPreview))).ToArray();

            // Links each split item to the pages-remaining stream of the item after it; the last
            // item gets no such source.
            for (int x = 0; x < result.Length - 1; ++x)
            {
                result[x].SetNextPagesRemainingSource(result[x + 1].GetAndObservePagesRemaining());
            }

            return result;
        }

        ViewModelBase CreateInterstitial(PartData part, StoryData story, int index)
        {
            // The interstitial counts as the last one when its part has the same id as the story's
            // final part, or when the story has no parts.
            var lastPart = story.Parts.LastOrDefault();
            var isLastPart = lastPart == null || part.Id == lastPart.Id;

            return this.CreateItemViewModelTracked(() => new StoryInterstitialItemViewModel(part, story.User, index, isLastPart, story.IsCompleted));
        }

        /// <summary>
        /// Yields the index of each selected story item, and a null index whenever a manual
        /// selection is signalled. Callers signal before setting SelectedPart, so subscribers see
        /// null followed by the new index.
        /// </summary>
        private IObservable<int?> GetAndObserveSelectedPartIndex()
        {
            return Observable.Merge(
                SelectedPart.Value
                .OfType<IStoryItemViewModel>()
                .Select(item => (int?)item.Index),
                _manualPartSelectionSubject.Select(_ => (int?)null));
        }

        /// <summary>
        /// Opens the part picker preselected with the current part, or with the story's first part
        /// when an interstitial or nothing is selected. A null pick changes nothing.
        /// </summary>
        private async Task PickStoryPart(CancellationToken ct)
        {
            var story = Story;

            var part = await SelectedPart;

            var result = await this.Services().Picker.Pick<PartData>(ct,
                parameters: new[] {
                    new KeyValuePair<string, object>("Entity", story),
                    new KeyValuePair<string, object>("SelectedPart", (part as StoryPartItemViewModel)?.Part ?? story.Parts.FirstOrDefault()),
                });

            if (result != null)
            {
                await SelectPart(ct, result);
            }
        }

        /// <summary>
        /// Jumps to the first item of the chosen part. Its progress is saved with the flag true,
        /// the manual selection is signalled, and only then does the item become the selection.
        /// </summary>
        private async Task SelectPart(CancellationToken ct, PartData part)
        {
            var item = await GetStoryPartItem(ct, part.Id);

            await item.SaveReadingProgress(ct, true);

            _manualPartSelectionSubject.OnNext();

            SelectedPart.Value.OnNext(item);
        }

        /// <summary>
        /// Waits for the first item list, then returns the first item of the part, or the last one
        /// with endOfPart; returns null when the part has no item.
        /// </summary>
        private async Task<StoryPartItemViewModel> GetStoryPartItem(CancellationToken ct, int partId, bool endOfPart = false)
        {
            var actualParts = await Items.ObserveValues().FirstAsync(ct);

            var matchingParts = actualParts
                .OfType<StoryPartItemViewModel>()
                .Where(item => item.Part.Id == partId)
                .ToArray();

            return endOfPart ? matchingParts.LastOrDefault() : matchingParts.FirstOrDefault();
        }

        /// <summary>
        /// Only the first load subscribes, so reloading the page does not stack duplicate progress
        /// subscriptions. They live until Subscriptions is disposed.
        /// </summary>
        private async Task SubscribeToReadingProgressChanges(CancellationToken ct, bool isFirstLoad, IObservable<double> sliderReadingProgressSource)
        {
            if (isFirstLoad)
            {
                ObserveSelectedPartProgress();

                ObservePageProgress(sliderReadingProgressSource);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("velnenex.Usage", "NV2005", Justification = "More simplified version is less readable")]
        private void ObservePageProgress(IObservable<double> sliderReadingProgressSource)
        {
            // Rebuilds the id lookup whenever Items changes and restarts on every new selection.
            // Slider values are throttled by 0.25 seconds and deduplicated before
            // UpdatePartsProgress runs.
            ObservePartsById()
                .SelectManyDisposePrevious(partsById =>
                    GetAndObserveSelectedPartItem()
                        .SelectManyDisposePrevious(selectedPart =>
                            sliderReadingProgressSource
                                .Throttle(TimeSpan.FromSeconds(0.25), Schedulers.Default)
                                .DistinctUntilChanged()
                                .SelectManyDisposePrevious(
                                    (progress, ct) => UpdatePartsProgress(ct, partsById.GetValueOrDefault(selectedPart.Part.Id), selectedPart, progress))))
                .Subscribe(_ => { }, e => this.Log().Error("Observing page progress", e))
                .DisposeWith(Subscriptions);
        }

        /// <summary>
        /// Groups part items by part id in list order, so a split part maps to its items from the
        /// first slice to the last.
        /// </summary>
        private IObservable<Dictionary<int, IEnumerable<StoryPartItemViewModel>>> ObservePartsById()
        {
            return Items
                .ObserveValues()
                .Select(partsAndInterstitials => partsAndInterstitials
                                .OfType<StoryPartItemViewModel>()
                                .GroupBy(part => part.Part.Id)
                                .ToDictionary(group => group.Key, group => (IEnumerable<StoryPartItemViewModel>)group));
        }

        /// <summary>
        /// Finds the item of the same part whose range contains the slider progress and gives it
        /// that progress. If it is a different item, the manual selection is signalled and that
        /// item becomes the selection. For example, progress 0.5 while the first third is selected
        /// moves the selection to the second item.
        /// </summary>
        private async Task UpdatePartsProgress(CancellationToken ct, IEnumerable<StoryPartItemViewModel> partsWithSameId, StoryPartItemViewModel selectedPart, double progress)
        {
            var newSelectedPart = partsWithSameId
                .FirstOrDefault(
                    part => part.StartOfPartReadingProgress <= progress && part.EndOfPartReadingProgress >= progress);

            newSelectedPart?.SetReadingProgress(progress);

            // Changed the selected part
            if (newSelectedPart != selectedPart)
            {
                _manualPartSelectionSubject.OnNext();
                SelectedPart.Value.OnNext(newSelectedPart);
            }
        }

        /// <summary>
        /// Saves progress for whichever part item is selected; a new selection replaces the save
        /// pipeline of the previous one.
        /// </summary>
        private void ObserveSelectedPartProgress()
        {
            GetAndObserveSelectedPartItem()
                .SelectManyDisposePrevious(part =>
                    ObserveAndSavePartProgressChanges(part))
                .Subscribe(_ => { }, e => this.Log().Error("Error in subscription of SaveReadingProgressChanges", e))
                .DisposeWith(Subscriptions);
        }

        private IObservable<Unit> ObserveAndSavePartProgressChanges(StoryPartItemViewModel part)
        {
            // The first emitted value is skipped, so only later changes are saved. Changes are
            // throttled, deduplicated and saved with the flag false, each with its own token. A
            // failure is logged and turned into a Unit, and Retry resubscribes after any error
            // that still gets through.
            return part.GetAndObserveReadingProgress()
                .Skip(1)
                .Throttle(BusinessConstants.ReadingPreferences.SaveReadingProgressThrottleTime, Schedulers.Default)
                .DistinctUntilChanged()
                .SelectManyDisposePrevious((progress, ct2) => part.SaveReadingProgress(ct2, false))
                .CatchAndLog(
                    error => "Error saving reading progress.",
                    () => Unit.Default,
                    Schedulers.Default)
                .Retry();
        }

        private IObservable<StoryPartItemViewModel> GetAndObserveSelectedPartItem()
        {
            return SelectedPart.Value.OfType<StoryPartItemViewModel>();
        }

        /// <summary>
        /// An interstitial always allows going back. A part item allows it only at the start of its
        /// range and when its part is not the story's first part, compared by id.
        /// </summary>
        private IObservable<bool> GetAndObserveCanGoToPreviousPart()
        {
            return SelectedPart.Value
                .Trim()
                .SelectManyDisposePrevious(part =>
                {
                    if (part is StoryInterstitialItemViewModel)
                    {
                        return Observable.Never<bool>().StartWith(Schedulers.Default, true);
                    }

                    return GetAndObservePartIsAtBeginning(part as StoryPartItemViewModel);
                });
        }

        private IObservable<bool> GetAndObserveCanShowPreviousButton()
        {
            // The Previous button shows only when going back is possible and the interaction mode
            // is mouse.
            return GetAndObserveCanGoToPreviousPart().CombineLatest(
                this.Services().UserInteraction.ObserveInteractionMode().Select(mode => mode == InteractionMode.Mouse),
                (canGoToPrevious, IsMouse) => canGoToPrevious && IsMouse);
        }

        private IObservable<bool> GetAndObserveCanShowNextButton()
        {
            // The Next button shows only when going forward is possible and the interaction mode
            // is mouse.
            return GetAndObserveCanGoToNextPart().CombineLatest(
                this.Services().UserInteraction.ObserveInteractionMode().Select(mode => mode == InteractionMode.Mouse),
                (canGoToNext, IsMouse) => canGoToNext && IsMouse);
        }

        /// <summary>
        /// An interstitial allows going forward unless it follows the final part. A part item
        /// allows it once its progress is within 0.001 of the end of its range.
        /// </summary>
        private IObservable<bool> GetAndObserveCanGoToNextPart()
        {
            return SelectedPart.Value
                .Trim()
                .SelectManyDisposePrevious(part =>
                {
                    var interstitial = part as StoryInterstitialItemViewModel;
                    if (interstitial != null)
                    {
                        return Observable.Never<bool>().StartWith(Schedulers.Default, !interstitial.IsLastPart);
                    }

                    return GetAndObserveIsEndOfPartReadingProgress(part as StoryPartItemViewModel);
                });
        }

        private IObservable<bool> GetAndObservePartIsAtBeginning(StoryPartItemViewModel part)
        {
            // A slice starting at 1/3 counts as at its beginning for progress 0.3330, since the
            // distance of about 0.0003 is below 0.001.
            return part.GetAndObserveReadingProgress().Select(progress =>
                Math.Abs(progress - part.StartOfPartReadingProgress) < MinimumButtonLimitsDistance &&
                this.Story.Parts.IndexOf(part.Part, FuncEqualityComparer<PartData>.Create(p => p.Id)) > 0);
        }

        private IObservable<bool> GetAndObserveIsEndOfPartReadingProgress(StoryPartItemViewModel part)
        {
            // For the slice ending at 2/3, progress 0.6662 counts as the end, since the distance
            // of about 0.0005 is below 0.001.
            return part.GetAndObserveReadingProgress().Select(progress => Math.Abs(part.EndOfPartReadingProgress - progress) < MinimumButtonLimitsDistance);
        }

        /// <summary>
        /// Becoming visible sends the start notification. Becoming hidden saves the position and
        /// then sends the stop notification, in the same order as unload. ct2 is not passed on, so
        /// these calls run with CancellationToken.None.
        /// </summary>
        private async Task NotifyApplicationVisbility(bool isVisible, CancellationToken ct2)
        {
            if (isVisible)
            {
                await NotifyReadingStarted(CancellationToken.None);
            }
            else
            {
                await SaveReadingPosition(CancellationToken.None);
                await NotifyReadingStopped(CancellationToken.None);
            }
        }

        /// <summary>
        /// Only logs; it serves as the error handler of the visibility subscription.
        /// </summary>
        private void SyncReadingPositionOnApplicationSuspended(Exception e)
        {
            this.Log().Error("Error in the subscription of syncing reading position on application suspension", e);
        }
    }
}
