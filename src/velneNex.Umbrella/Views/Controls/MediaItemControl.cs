/*
 * Shows one media item, image or video, in a templated control, loading a preview and the full
 * content side by side and reporting progress through three visual state groups. Template parts
 * are looked up in OnApplyTemplate, falling back to new Image objects and a NullVideoPlayer when
 * missing, and no loading starts before that. Each new item resets the parts, then stores a
 * composite of the preview load and the content load in a serial disposable, so replacing the item
 * disposes whatever was still loading. Content loaders return a stream of player states that is
 * mapped to Playing or Paused visual states on the dispatcher.
 */
namespace velneNex.Umbrella.Views.Controls
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Net;
	using System.Reactive;
	using System.Reactive.Concurrency;
	using System.Reactive.Disposables;
	using System.Reactive.Linq;
	using System.Reactive.Threading.Tasks;
	using System.Runtime.InteropServices.WindowsRuntime;
	using System.Threading;
	using System.Threading.Tasks;
	using Presentation.Media;
	using Umbrella.Extensions;
	using Utilities.Core;
	using Windows.Foundation;
	using Windows.Storage.Streams;
	using Windows.UI.Xaml;
	using Windows.UI.Xaml.Controls;
	using Windows.UI.Xaml.Input;
	using Windows.UI.Xaml.Media.Imaging;
	using Extensions;

	/// <summary>
	/// An adaptive media item control for Windows
	/// </summary>
	[TemplatePart(Name = PreviewPartName, Type = typeof(Image))]
	[TemplatePart(Name = ImagePartName, Type = typeof(Image))]
	[TemplatePart(Name = VideoPlayerPartName, Type = typeof(IVideoPlayer))]
	[TemplatePart(Name = PlayOverlayPartName, Type = typeof(UIElement))]
	[TemplateVisualState(GroupName = "MediaType", Name = NoneStateName)]
	[TemplateVisualState(GroupName = "MediaType", Name = ImageStateName)]
	[TemplateVisualState(GroupName = "MediaType", Name = VideoStateName)]
	[TemplateVisualState(GroupName = "PreviewStates", Name = PreviewLoadingStateName)]
	[TemplateVisualState(GroupName = "PreviewStates", Name = PreviewOpenedStateName)]
	[TemplateVisualState(GroupName = "PreviewStates", Name = PreviewErrorStateName)]
	[TemplateVisualState(GroupName = "PreviewStates", Name = PreviewMissingStateName)]
	[TemplateVisualState(GroupName = "MediaStates", Name = LoadingStateName)]
	[TemplateVisualState(GroupName = "MediaStates", Name = OpenedStateName)]
	[TemplateVisualState(GroupName = "MediaStates", Name = PlayingStateName)]
	[TemplateVisualState(GroupName = "MediaStates", Name = PausedStateName)]
	[TemplateVisualState(GroupName = "MediaStates", Name = ErrorStateName)]
	public class MediaItemControl : Control
	{
		/// <summary>
		/// Names of the template parts looked up in OnApplyTemplate.
		/// </summary>
		public const string PreviewPartName = "PART_preview";
		public const string ImagePartName = "PART_image";
		public const string VideoPlayerPartName = "PART_videoPlayer";
		public const string PlayOverlayPartName = "PART_playOverlay";

		/// <summary>
		/// States of the MediaType group, chosen from the item's type.
		/// </summary>
		public const string NoneStateName = "None";
		public const string ImageStateName = "Image";
		public const string VideoStateName = "Video";

		public const string PreviewLoadingStateName = "PreviewLoading";
		public const string PreviewOpenedStateName = "PreviewOpened";
		public const string PreviewErrorStateName = "PreviewError";
		public const string PreviewMissingStateName = "PreviewMissing";

		/// <summary>
		/// States of the MediaStates group, driven by the content load and, for video, by the
		/// player's state.
		/// </summary>
		public const string LoadingStateName = "Loading";
		public const string OpenedStateName = "Opened";
		public const string PlayingStateName = "Playing";
		public const string PausedStateName = "Paused";
		public const string ErrorStateName = "Error";

		/// <summary>
		/// Registered as Object, but the change callback casts the new value to IMediaItem, so
		/// assigning anything else throws an invalid cast; each change restarts loading through
		/// OnMediaItemChanged.
		/// </summary>
		public static readonly DependencyProperty MediaItemProperty = 
			DependencyProperty.Register("MediaItem", typeof(Object), typeof(MediaItemControl), new PropertyMetadata(null, (snd, e) =>
				((MediaItemControl)snd).OnMediaItemChanged((IMediaItem)e.NewValue)));

		/// <summary>
		/// Holds the composite of the running preview and content loads; assigning a new one
		/// disposes the previous, which ends the earlier item's loading and state subscription.
		/// </summary>
		private readonly SerialDisposable _mediaOpeningSubscription = new SerialDisposable();
		/// <summary>
		/// True once content for the current item opened successfully; Update() then skips
		/// reloading, and a MediaItem change clears it.
		/// </summary>
		private bool _currentMediaOpened;
		/// <summary>
		/// The item whose loading is in progress, used to ignore a second request for the same
		/// item; loaders clear it when they finish, but only if it still points to their item.
		/// </summary>
		private IMediaItem _currentlyOpeningMedia;
		/// <summary>
		/// Created only in OnApplyTemplate, so _isReady gates every load until it exists.
		/// </summary>
		private IScheduler _dispatcher;
		private bool _isReady;
		private Image _preview;
		private Image _image;
		private IVideoPlayer _video;

		public IMediaItem MediaItem
		{
			get { return (IMediaItem)GetValue(MediaItemProperty); }
			set { SetValue(MediaItemProperty, value); }
		}

		protected override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// Missing parts are replaced with detached objects so the rest of the class can use
			// them without null checks.
			_preview = (GetTemplateChild(PreviewPartName) as Image) ?? new Image();
			_image = (GetTemplateChild(ImagePartName) as Image) ?? new Image();
			_video = (GetTemplateChild(VideoPlayerPartName) as IVideoPlayer) ?? new NullVideoPlayer();

			// Marking the press handled keeps it from bubbling to elements beneath the overlay.
			GetTemplateChild(PlayOverlayPartName).Maybe<UIElement>(elt => elt.PointerPressed += (snd, e) =>
			{
				e.Handled = true;
				_video.PlayResume();
			});

			_dispatcher = new CoreDispatcherScheduler(Dispatcher).AsSafe();

			// Set after the dispatcher and parts exist; a MediaItem assigned earlier is loaded by
			// the Update call that follows.
			_isReady = true;

			Update();
		}

		/// <summary>
		/// Reloads the current item unless its content already opened.
		/// </summary>
		private void OnLoaded(object snd, RoutedEventArgs e)
		{
			Update();
		}

		/// <summary>
		/// Disposes pending loads and clears the in-progress marker so a later Update can start the
		/// same item again.
		/// </summary>
		private void OnUnloaded(object snd, RoutedEventArgs e)
		{
			_mediaOpeningSubscription.Disposable = null;
			_currentlyOpeningMedia = null;
		}

		/// <summary>
		/// Clears both markers first so the new item is never mistaken for one already opened or
		/// opening.
		/// </summary>
		private void OnMediaItemChanged(IMediaItem item)
		{
			_currentMediaOpened = false;
			_currentlyOpeningMedia = null;
			Update(item);
		}

		private void Update()
		{
			if (!_currentMediaOpened)
			{
				Update(MediaItem);
			}
		}

		private void Update(IMediaItem item)
		{
			if (!_isReady)
			{
				return;
			}
			// A non-null item that is already loading is not restarted; null always passes this
			// check, so it always resets to the None state.
			if (item != null && _currentlyOpeningMedia == item)
			{
				return;
			}
			_currentlyOpeningMedia = item;

			ResetControls();

			if (item == null)
			{
				VisualStateManager.GoToState(this, NoneStateName, true);
				return;
			}
			switch (item.Type)
			{
				case MediaItemType.Image:
					VisualStateManager.GoToState(this, ImageStateName, true);
					// Assigning the serial disposable disposes the previous item's loads before
					// these start.
					_mediaOpeningSubscription.Disposable = new CompositeDisposable(
						OpenPreview(item),
						OpenContent(item, OpenImageContent));
					break;

				case MediaItemType.Video:
					VisualStateManager.GoToState(this, VideoStateName, true);
					_mediaOpeningSubscription.Disposable = new CompositeDisposable(
						OpenPreview(item),
						OpenContent(item, OpenVideoContent));
					break;
				default:
					// Any other type throws after the controls were already reset.
					throw new ArgumentOutOfRangeException("MediaItem", item.Type, "Unknown media item type");
			}
		}

		private void ResetControls()
		{
			// NaN sizes return the parts to automatic sizing, undoing a preferred size applied for
			// the previous item.
			_preview.Source = null;
			_preview.Width = double.NaN;
			_preview.Height = double.NaN;
			_image.Source = null;
			_image.Width = double.NaN;
			_image.Height = double.NaN;
			_video.Reset();
		}

		private IDisposable OpenPreview(IMediaItem mediaItem)
		{
			// The returned disposable goes into the composite, so replacing the item disposes the
			// scheduled preview load.
			return _dispatcher.Schedule(async ct => await OpenPreview(ct, mediaItem));
		}

		private IDisposable OpenContent(IMediaItem mediaItem, Func<CancellationToken, IMediaItem, Task<IObservable<MediaPlayerState>>> open)
		{
			// DeferAsync runs the loader once per subscription and signals its token when the
			// subscription is disposed, so switching items cancels an open in progress.
			return Observable.DeferAsync(ct => open(ct, mediaItem))
				.Select(state =>
				{
					// Map player state to visual states
					switch (state)
					{
						case MediaPlayerState.Playing:
							return PlayingStateName;

						case MediaPlayerState.Paused:
							return PausedStateName;
					}
					// Only Playing and Paused have visual states; every other player state maps to
					// null.
					return null;
				})
				.ObserveOn(_dispatcher)
				.Subscribe(
				stateName => VisualStateManager.GoToState(this, stateName, true),
				e =>
				{
					// An error in the state stream puts the MediaStates group into Error and ends
					// the subscription.
					VisualStateManager.GoToState(this, ErrorStateName, true);
					this.Log().Error("Playing state update failed", e);
				});
		}

		private async Task OpenPreview(CancellationToken ct, IMediaItem item)
		{
			// The preview moves through the PreviewStates group, independent of the MediaStates
			// group the content uses.
			VisualStateManager.GoToState(this, PreviewLoadingStateName, true);

			try
			{
				var media = await item.GetPreview(ct);
				// A null preview is not an error: the item simply has none.
				if (media == null)
				{
					VisualStateManager.GoToState(this, PreviewMissingStateName, true);
					return;
				}

				// A size is applied only when the item gives at least one dimension; the other
				// becomes NaN, meaning automatic. For example Width 320 and Height null gives
				// Size(320, NaN), setting the width and leaving the height to layout.
				var preferedSize = item.Width == null && item.Height == null
					? default(Size?)
					: new Size(item.Width ?? double.NaN, item.Height ?? double.NaN);
				if (preferedSize != null)
				{
					_preview.Width = preferedSize.Value.Width;
					_preview.Height = preferedSize.Value.Height;
				}

				switch (media.Type)
				{
					case MediaItemContentType.Uri:
						await LoadImage(ct, _preview, (Uri)media.Value, preferedSize);
						break;

					case MediaItemContentType.Stream:
						await LoadImage(ct, _preview, (IStreamProvider)media.Value, preferedSize);
						break;

					default:
						throw new ArgumentOutOfRangeException("content", "Unknown content type");
				}
				VisualStateManager.GoToState(this, PreviewOpenedStateName, true);
			}
			catch (OperationCanceledException)
			{
			}
			catch (WebException e)
			{
				// A cancelled web request is treated like OperationCanceledException and leaves
				// the visual state untouched.
				if (e.Status != WebExceptionStatus.RequestCanceled)
				{
					this.Log().Warn("Failed to get image content", e);
					VisualStateManager.GoToState(this, PreviewErrorStateName, true);
				}
			}
			catch (Exception e)
			{
				this.Log().Warn("Failed to get image preview", e);
				VisualStateManager.GoToState(this, PreviewErrorStateName, true);
			}
		}

		private async Task<IObservable<MediaPlayerState>> OpenVideoContent(CancellationToken ct, IMediaItem item)
		{
			VisualStateManager.GoToState(this, LoadingStateName, true);

			try
			{
				var media = await item.GetContent(ct);

				switch (media.Type)
				{
					case MediaItemContentType.Uri:
						// ToTask(ct) lets disposal of the content subscription abandon the wait
						// for the player to open.
						await _video.OpenSource((Uri)media.Value).ToTask(ct);
						break;

					case MediaItemContentType.Stream:
						await _video.OpenSource((IStreamProvider)media.Value).ToTask(ct);
						break;

					default:
						throw new ArgumentOutOfRangeException("content", "Unknown content type");
				}

				// Marks the item opened so later Update() calls leave the player alone.
				_currentMediaOpened = true;
				VisualStateManager.GoToState(this, OpenedStateName, true);
			}
			catch (OperationCanceledException)
			{
			}
			catch (WebException e)
			{
				if (e.Status != WebExceptionStatus.RequestCanceled)
				{
					this.Log().Warn("Failed to get image content", e);
					VisualStateManager.GoToState(this, ErrorStateName, true);
				}
			}
			catch (Exception e)
			{
				this.Log().Warn("Failed to get video content", e);
				VisualStateManager.GoToState(this, ErrorStateName, true);
			}
			finally
			{
				// Clears the in-progress marker only if it still refers to this item, so a newer
				// item that started meanwhile keeps its marker.
				Interlocked.CompareExchange(ref _currentlyOpeningMedia, null, item);
			}

			// The player's state stream is returned even after a failure or cancellation;
			// OpenContent maps it to Playing or Paused states.
			return _video.ObserveState();
		}

		[SuppressMessage("ReSharper", "UseObjectOrCollectionInitializer")]
		[SuppressMessage("ReSharper", "RedundantAssignment")]
		private async Task<IObservable<MediaPlayerState>> OpenImageContent(CancellationToken ct, IMediaItem item)
		{
			VisualStateManager.GoToState(this, LoadingStateName, true);
			// Stays null when loading fails or is cancelled.
			IObservable<MediaPlayerState> state = null;

			try
			{
				var media = await item.GetContent(ct);

				var preferedSize = item.Width == null && item.Height == null
					? default(Size?)
					: new Size(item.Width ?? double.NaN, item.Height ?? double.NaN);
				if (preferedSize != null)
				{
					_image.Width = preferedSize.Value.Width;
					_image.Height = preferedSize.Value.Height;
				}

				switch (media.Type)
				{
					case MediaItemContentType.Uri:
						state = await LoadImage(ct, _image, (Uri)media.Value, preferedSize);
						break;

					case MediaItemContentType.Stream:
						state = await LoadImage(ct, _image, (IStreamProvider)media.Value, preferedSize);
						break;

					default:
						throw new ArgumentOutOfRangeException("content", "Unknown content type");
				}

				_currentMediaOpened = true;
				VisualStateManager.GoToState(this, OpenedStateName, true);
			}
			catch (OperationCanceledException)
			{
			}
			catch (WebException e)
			{
				if (e.Status != WebExceptionStatus.RequestCanceled)
				{
					this.Log().Warn("Failed to get image content", e);
					VisualStateManager.GoToState(this, ErrorStateName, true);
				}
			}
			catch (Exception e)
			{
				this.Log().Warn("Failed to get image content", e);
				VisualStateManager.GoToState(this, ErrorStateName, true);
			}
			finally
			{
				Interlocked.CompareExchange(ref _currentlyOpeningMedia, null, item);
			}

			// Never keeps the content subscription open without emitting, so no error or
			// completion reaches OpenContent.
			return state ?? Observable.Never<MediaPlayerState>();
		}

		protected virtual async Task<IObservable<MediaPlayerState>> LoadImage(CancellationToken ct, Image image, Uri uri, Size? size)
		{
			// Waits for the image to report it loaded; the returned Never means an image has no
			// player states.
			await image.ObserveImageLoaded(new BitmapImage(uri)).ToTask(ct);
			return Observable.Never<MediaPlayerState>();
		}

		protected virtual async Task<IObservable<MediaPlayerState>> LoadImage(CancellationToken ct, Image image, IStreamProvider streamProvider, Size? size)
		{
			// The stream is produced asynchronously and can be abandoned through ct before the
			// bitmap is created.
			var stream = await streamProvider.ToRandomAccessStream().ToTask(ct);
			var bitmap = new BitmapImage();
			bitmap.SetSource(stream);

			await image.ObserveImageLoaded(bitmap).ToTask(ct);
			return Observable.Never<MediaPlayerState>();
		}
	}
}
