/*
 * View model for one slice of a story part in a paged reader, covering the global reading-progress
 * range from startProgress to endProgress. The constructor binds dynamic properties: the slice's
 * paragraphs (reloaded when local inline comments change), reader settings, media, and commands
 * for media and inline comments. Reading progress is kept as a local 0–1 value derived from the
 * selected item index. Public methods convert that value to and from global progress. Pages
 * remaining combine this item's page count with a source supplied for the next item.
 */
namespace Solridex.Presentation.Content.Story
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq;
	using System.Reactive;
	using System.Reactive.Concurrency;
	using System.Reactive.Disposables;
	using System.Reactive.Linq;
	using System.Reactive.Subjects;
	using System.Threading;
	using System.Threading.Tasks;
	using Extensions;
	using ApplicationFramework.Extensions;
	using ApplicationFramework.Presentation;
	using Solridex.Business.Contracts;
	using Solridex.Business.Entities;
	using Solridex.Business.Extensions;
	using Solridex.Presentation.Activities;
	using Solridex.Presentation.Layout;
	using Windows.UI.Xaml;
	using Windows.UI.Xaml.Documents;
	using velneNex.Umbrella.Concurrency;
	using velneNex.Umbrella.Extensions;
	using velneNex.Umbrella.Observables;
	using velneNex.Umbrella.Presentation.Light;
	using velneNex.Umbrella.Presentation.Light.Extensions;
	using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
	using velneNex.Umbrella.Web.Query.Cache;
	using Windows.UI.Xaml.Media;

	public class StoryPartItemViewModel : ViewModelBase, IStoryItemViewModel
	{
		/// <summary>
		/// Holds the latest pages-remaining source of the following item; until
		/// SetNextPagesRemainingSource is called it replays a source of 0, so the next item adds
		/// nothing.
		/// </summary>
		private readonly ReplayOneSubject<IObservable<int>> _nextRemainingPagesSource;

		public string StoryId { get; }

		public PartData Part { get; }

		public int Index { get; }

		public bool IsPreview { get; }

		public double StartOfPartReadingProgress { get; }

		public double EndOfPartReadingProgress { get; } = 1;

		/// <summary>
		/// Width of this slice's global range; a zero width makes MapToLocalProgress return 0
		/// instead of dividing by zero.
		/// </summary>
		private double ReadingProgressSpan { get; }

		/// <summary>
		/// Global progress used when the first selected index equals this item's Index;
		/// SetReadingProgress and a forced SaveReadingProgress overwrite it.
		/// </summary>
		private double InitialProgress { get; set; }

		/// <summary>
		/// startProgress and endProgress are global fractions bounding this slice; referenceLength
		/// turns them into character offsets for paragraph slicing.
		/// </summary>
		public StoryPartItemViewModel(string storyId, PartData part, int index, double startProgress, double endProgress, int referenceLength, double initialProgress, ISubject<bool, bool> isReadingSubject, IObservable<bool> isManuallySlidingSource, IObservable<int?> selectedIndexSource, bool isPreview = false)
		{
			this.StoryId = storyId;
			this.Part = part;
			this.Index = index;
			this.StartOfPartReadingProgress = startProgress;
			this.EndOfPartReadingProgress = endProgress;
			this.ReadingProgressSpan = endProgress - startProgress;
			this.InitialProgress = initialProgress;
			this.IsPreview = isPreview;

			string partId = this.Part.Id.ToStringInvariant();
			this._nextRemainingPagesSource = new ReplayOneSubject<IObservable<int>>(Schedulers.Default, Observable.Return(0, Schedulers.Default)).DisposeWith(this.Subscriptions);

			this.Build(b => b
				.Properties(pb => pb
					.AttachAvvm<ParentedItem<ParagraphInfo, StoryPartItemViewModel>[]>(this.ParentedParagraphs.Name, avvmBuilder => avvmBuilder
						.Execute(ct => this.GetParagraphs(ct, storyId, partId, startProgress, endProgress, referenceLength))
						.RefreshTrigger(this.ObserveInlineCommentsChanged)
						.NoCache()
					)
					.Attach("IsReading", () => isReadingSubject.AsObservable(), () => isReadingSubject.AsObserver())
					.Attach("IsManuallySliding", () => isManuallySlidingSource)
					.Attach("FontFamily", () => this.Services().Settings.GetAndObserveFontFamily())
					.Attach("FontSize", () => this.Services().Settings.GetAndObserveFontSize())
					.Attach("ReadingMode", () => this.Services().Settings.GetAndObserveReadingMode())
					.Attach("ColorPalette", () => this.Services().Settings.GetAndObserveColorPalette())
					.Attach("IsContinuation", () => startProgress > 0)
					.Attach("Media", () => this.GetMedia())
					.AttachUserCommand<MediaItem>(nameof(this.ShowMediaViewer), (item, ct) => this.ShowMediaViewer(ct, item))
					.AttachUserCommand<string>("ShowImage", (item, ct) => this.ShowMediaViewer(ct, new MediaItem(MediaType.Photo, item, null)))
					.Attach(this.PartReadingProgress, () => this.GetAndObservePartReadingProgress(selectedIndexSource, startProgress, endProgress))
					.Attach("SelectedParagraph", () => this.GetAndObserveSelectedParagraph(selectedIndexSource))
					.AttachUserCommand<string>(nameof(this.ShowInlineComments), (paragraphId, ct) => this.ShowInlineComments(ct, partId, paragraphId))
					.Attach(this.PagesInItem, () => -1)
					.Attach("PagesRemaining", () => this.GetAndObservePagesRemaining())
					.Attach("IsMouseSelectionAllowed", () => this.GetAndObserveIsMouseSelectionEnabled())
				)
			);
		}

		/// <summary>
		/// Part ids are compared case-insensitively; each local change emits a Unit that reloads
		/// ParentedParagraphs.
		/// </summary>
		private IObservable<Unit> ObserveInlineCommentsChanged()
		{
			CommentListIdentity identity = new CommentListIdentity(CommentListType.Inline, comment => comment.PartId.Equals(this.Part.Id.ToStringInvariant(), StringComparison.OrdinalIgnoreCase));
			return this.BusinessServices().Comments.GetAndObserveLocalCommentChanges(identity).SelectUnit();
		}

		/// <summary>
		/// True only while mouse input is in use and the page state carries the Big flag.
		/// </summary>
		private IObservable<bool> GetAndObserveIsMouseSelectionEnabled()
		{
			return Observable.CombineLatest(
				this.Services().UserInteraction.GetAndObserveIsUsingMouseInput().DistinctUntilChanged(),
				this.Services().PageState.ObserveState().DistinctUntilChanged(),
				(isUsingMouse, pageState) => isUsingMouse && pageState.HasFlag(PageState.Big)
			);
		}

		private IDynamicProperty<IAsyncValueViewModel<ParentedItem<ParagraphInfo, StoryPartItemViewModel>[]>> ParentedParagraphs => this.GetProperty<IAsyncValueViewModel<ParentedItem<ParagraphInfo, StoryPartItemViewModel>[]>>();

		private IDynamicProperty<int> VoteCount => this.GetProperty<int>();

		private IDynamicProperty<double> PartReadingProgress => this.GetProperty<double>();

		private IDynamicProperty<int> PagesInItem => this.GetProperty<int>();


		/// <summary>
		/// The photo comes before the video and either may be absent, so the result has zero to two
		/// items.
		/// </summary>
		private ParentedItem<MediaItem, StoryPartItemViewModel>[] GetMedia()
		{
			List<MediaItem> items = new List<MediaItem>();

			if (this.Part.PhotoUrl.HasValue())
			{
				items.Add(new MediaItem(MediaType.Photo, this.Part.PhotoUrl, null));
			}

			if (this.Part.VideoId.HasValue())
			{
				items.Add(new MediaItem(MediaType.Video, displayUrl: this.BusinessServices().Google.GetYoutubeVideoThumbnailUrl(this.Part.VideoId), videoId: this.Part.VideoId));
			}

			return items.Select(item => new ParentedItem<MediaItem, StoryPartItemViewModel>(item, this)).ToArray();
		}

		/// <summary>
		/// Media types other than photo and video are ignored.
		/// </summary>
		private async Task ShowMediaViewer(CancellationToken ct, MediaItem item)
		{
			switch (item.Type)
			{
				case MediaType.Photo:
					await this.Activities().ShowMediaViewer(ct, new[] { item }, selectedItem: item);
					break;

				case MediaType.Video:
					await this.BusinessServices().Google.PlayYoutubeVideo(ct, item.VideoId);
					break;
			}
		}

		/// <summary>
		/// Searches only the paragraphs of this slice, case-insensitively; an unknown id does
		/// nothing.
		/// </summary>
		private async Task ShowInlineComments(CancellationToken ct, string partId, string paragraphId)
		{
			ParentedItem<ParagraphInfo, StoryPartItemViewModel>[] paragraphs = await this.ParentedParagraphs.GetAvvmValue(ct);
			ParentedItem<ParagraphInfo, StoryPartItemViewModel> paragraph = paragraphs.FirstOrDefault(p => p.Item.Id.Equals(paragraphId, StringComparison.OrdinalIgnoreCase));

			if (paragraph != null)
			{
				await this.Activities().ShowInlineComments(ct, partId, paragraph.Item);
			}
		}

		/// <summary>
		/// Each paragraph goes to the slice that holds its starting character offset. Example:
		/// lengths 100, 200, 300, referenceLength 600, range 0.2–0.6 gives startLength 120 and
		/// endLength 360. SkipWhile skips the paragraphs starting at 0 and 100, then stops at the
		/// one starting at 300. TakeWhile takes it because 300 &lt; 360.
		/// </summary>
		private async Task<ParentedItem<ParagraphInfo, StoryPartItemViewModel>[]> GetParagraphs(CancellationToken ct, string storyId, string partId, double startProgress, double endProgress, int referenceLength)
		{
			ParagraphInfo[] paragraphs = await this.BusinessServices().Story.GetStoryPartParagraphs(ct, storyId, partId);

			double startLength = startProgress * referenceLength;
			// From 0.99 on the end is unbounded, so rounding never drops trailing paragraphs of
			// the last slice.
			double endLength = endProgress >= 0.99 ? double.MaxValue : endProgress * referenceLength;

			// SkipWhile and TakeWhile share this running offset; ToArray enumerates it once.
			int current = 0;
			return paragraphs
				.SkipWhile(paragraph =>
				{
					if (current >= startLength)
					{
						return false;
					}
					current += paragraph.Text.Length;
					return true;
				})
				.TakeWhile(paragraph =>
				{
					try
					{
						// The test uses the paragraph's start offset; finally adds its length only
						// afterwards.
						return current < endLength;
					}
					finally
					{
						current += paragraph.Text.Length;
					}
				})
				.Select(paragraph => new ParentedItem<ParagraphInfo, StoryPartItemViewModel>(paragraph, this))
				.ToArray();
		}

		[SuppressMessage("velnenex.Usage", "NV2005", Justification = "Would degrade performance, and is readable.")]
		private IObservable<double> GetAndObservePartReadingProgress(IObservable<int?> selectedIndexSource, double startProgress, double endProgress)
		{
			// Each index is paired with the previous one; null results are dropped before mapping
			// to local progress.
			return selectedIndexSource
				.SelectWithPreviousValue((previous, current) => this.SelectProgress(previous, current, startProgress, endProgress, this.InitialProgress))
				.Where(progress => progress.HasValue)
				.Select(progress => this.MapToLocalProgress(progress.Value));
		}

		/// <summary>
		/// If an earlier index was seen, a later selection gives the end. Returning to this item
		/// from a later one also gives the end; anything else gives the start. Example: Index 3,
		/// previous 4, current 3 gives endProgress. On the first index, earlier or later items give
		/// start or end, and this item gives initialProgress. A null current yields null.
		/// </summary>
		private double? SelectProgress(int? previous, int? current, double startProgress, double endProgress, double initialProgress)
		{
			if (current.HasValue)
			{
				if (previous.HasValue)
				{
					return current > this.Index || (current == this.Index && previous > this.Index) ? endProgress : startProgress;
				}
				else
				{
					return current > this.Index ? endProgress : current < this.Index ? startProgress : initialProgress;
				}
			}
			return null;
		}

		/// <summary>
		/// Example: range 0.2–0.6, global 0.5 gives (0.5−0.2)/0.4 = 0.75; results are clamped to
		/// 0–1.
		/// </summary>
		private double MapToLocalProgress(double globalProgress)
		{
			double localProgress = this.ReadingProgressSpan == 0 ? 0 : (globalProgress - this.StartOfPartReadingProgress) /this.ReadingProgressSpan;
			return Math.Min(1, Math.Max(0, localProgress));
		}

		public async Task SaveReadingProgress(CancellationToken ct, bool forceBeginning = false)
		{
			// A forced save also resets InitialProgress to the slice start; otherwise the current
			// local progress is awaited and converted to global.
			double progress = forceBeginning ? (this.InitialProgress = this.StartOfPartReadingProgress) : await this.GetReadingProgress(ct);
			await this.BusinessServices().Story.SetReadingProgress(ct, this.StoryId, this.Part.Id, progress);
		}

		public IObservable<double> GetAndObserveReadingProgress()
		{
			return this.PartReadingProgress.Value.Select(this.GetGlobalReadingProgress);
		}

		public async Task<double> GetReadingProgress(CancellationToken ct)
		{
			return this.GetGlobalReadingProgress(await this.PartReadingProgress);
		}

		/// <summary>
		/// Stores the global value first, so later first-selection logic uses it, then feeds the
		/// mapped local value into the property.
		/// </summary>
		public void SetReadingProgress(double globalProgress)
		{
			this.InitialProgress = globalProgress;
			this.PartReadingProgress.Value.OnNext(this.MapToLocalProgress(globalProgress));
		}

		/// <summary>
		/// Inverse of MapToLocalProgress without clamping: local 0.75 in range 0.2–0.6 gives 0.5.
		/// </summary>
		private double GetGlobalReadingProgress(double partReadingProgress)
		{
			return this.StartOfPartReadingProgress + (this.EndOfPartReadingProgress - this.StartOfPartReadingProgress) * partReadingProgress;
		}


		public void SetNextPagesRemainingSource(IObservable<int> pagesRemainingSource)
		{
			// SelectManyDisposePrevious in GetAndObservePagesRemaining switches to this source and
			// drops the previous one.
			this._nextRemainingPagesSource.OnNext(pagesRemainingSource);
		}

		/// <summary>
		/// Chains through the items: 3 pages here plus 5 remaining after gives 8; -1 on either side
		/// yields -1.
		/// </summary>
		public IObservable<int> GetAndObservePagesRemaining()
		{
			return Observable.CombineLatest(
				this.PagesInItem.Value,
				this._nextRemainingPagesSource.SelectManyDisposePrevious(source => source),
				(self, next) => self == -1 || next == -1 ? -1 : self + next
			);
		}

		/// <summary>
		/// A null index counts as -1. While this item is selected, each distinct progress change
		/// emits, throttled to 100 ms; deselection emits once. Every value is null, so only the
		/// timing of emissions varies.
		/// </summary>
		private IObservable<Paragraph> GetAndObserveSelectedParagraph(IObservable<int?> selectedIndexSource)
		{
			return selectedIndexSource
				.Select(index => (index ?? -1) == this.Index)
				.DistinctUntilChanged()
				.SelectManyDisposePrevious(isSelected => isSelected ? this.PartReadingProgress.Value.DistinctUntilChanged().Throttle(TimeSpan.FromSeconds(1.0 / 10), Schedulers.Default).SelectUnit() : Observable.Return(Unit.Default, Schedulers.Default))
				.Select(_ => default(Paragraph));
		}
	}
}
