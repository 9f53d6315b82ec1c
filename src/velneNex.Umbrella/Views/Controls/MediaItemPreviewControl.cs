/*
 * Shows a preview image for an IMediaItem and moves the control into the matching "MediaType"
 * visual state. Setting MediaItem clears the opened flag and calls Update. Update does nothing
 * until OnApplyTemplate has found the image part and built a dispatcher scheduler. After that, a
 * null item clears the image, and any other item schedules OpenImage on the UI dispatcher through
 * a SerialDisposable, so a newer load replaces and cancels the pending one. OpenImage fetches the
 * preview, sets the image and state, and marks the item opened so that later parameterless Update
 * calls skip reloading it.
 */
using System;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Media;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Controls
{
	[TemplatePart(Name = ImagePartName, Type = typeof (ImageEx))]
	[TemplateVisualState(Name = UnknownMediaTypeVisualStateName, GroupName = "MediaType")]
	[TemplateVisualState(Name = ImageMediaTypeVisualStateName, GroupName = "MediaType")]
	[TemplateVisualState(Name = VideoMediaTypeVisualStateName, GroupName = "MediaType")]
	public sealed class MediaItemPreviewControl : Control
	{
		public const string ImagePartName = "PART_image";
		public const string UnknownMediaTypeVisualStateName = "Unknown";
		public const string ImageMediaTypeVisualStateName = "Image";
		public const string VideoMediaTypeVisualStateName = "Video";

		#region MediaItem DependencyProperty

		/// <summary>
		/// Registered as object, but the change callback casts the new value to IMediaItem, so any
		/// non-null value of another type throws InvalidCastException there.
		/// </summary>
		public static readonly DependencyProperty MediaItemProperty = DependencyProperty.Register("MediaItem", typeof(object), typeof(MediaItemPreviewControl),
			new PropertyMetadataHelper(
				(snd, e) => ((MediaItemPreviewControl)snd).OnMediaItemChanged((IMediaItem)e.NewValue)));

		public IMediaItem MediaItem
		{
			get { return (IMediaItem)GetValue(MediaItemProperty); }
			set { SetValue(MediaItemProperty, value); }
		}

		#endregion

		#region DefaultImage DependencyProperty

		public static readonly DependencyProperty DefaultImageProperty = DependencyProperty.Register("DefaultImage", typeof(Uri), typeof(MediaItemPreviewControl),
			new PropertyMetadataHelper());

		public Uri DefaultImage
		{
			get { return (Uri)GetValue(DefaultImageProperty); }
			set { SetValue(DefaultImageProperty, value); }
		}

		#endregion // DefaultImage DependencyProperty

		/// <summary>
		/// Holds the pending preview load; assigning a new Disposable disposes the previous
		/// schedule, which cancels the token passed to OpenImage.
		/// </summary>
		private readonly SerialDisposable _mediaOpeningSubscription;
		/// <summary>
		/// True once a preview has been shown for the current item, letting Update() skip reloading
		/// it; reset whenever MediaItem changes.
		/// </summary>
		private bool _currentMediaOpened;
		private ImageEx _image;
		private IScheduler _dispatcher;
		private bool _isReady;

		protected override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// Falls back to a detached ImageEx when the template lacks the part, so later code can
			// set Source without null checks.
			_image = GetTemplateChild(ImagePartName) as ImageEx ?? new ImageEx();
			_dispatcher = new CoreDispatcherScheduler(Dispatcher).AsSafe();
			// Set before Update so that a MediaItem assigned before templating is loaded now,
			// since earlier updates returned early.
			_isReady = true;
			Update();
		}

		private void OnLoaded(object snd, RoutedEventArgs e)
		{
			Update();
		}

		private void OnUnloaded(object snd, RoutedEventArgs e)
		{
			_mediaOpeningSubscription.Disposable = null;
		}

		private void OnMediaItemChanged(IMediaItem item)
		{
			// Cleared so that later Update() calls from the template or load events reload the new
			// item instead of skipping it.
			_currentMediaOpened = false;
			Update(item);
		}

		private void Update()
		{
			if (_currentMediaOpened)
			{
				return;
			}

			Update(MediaItem);
		}

		private void Update(IMediaItem item)
		{
			if (!_isReady)
			{
				return;
			}

			// A null item cancels any pending load, clears the image and falls back to the Unknown
			// state.
			if (item is null)
			{
				_mediaOpeningSubscription.Disposable = null;
				_image.Source = null;
				VisualStateManager.GoToState(this, UnknownMediaTypeVisualStateName, true);
			}
			else
				_mediaOpeningSubscription.Disposable = _dispatcher.Schedule(ct => OpenImage(ct, item));
		}

		private async Task OpenImage(CancellationToken ct, IMediaItem item)
		{
			try
			{
				var content = await item.GetPreview(ct);
				// When the preview is null nothing changes: the previous image stays and the
				// opened flag stays false, so a later Update() retries.
				if (content.Value is not null)
				{
					_image.Source = content.Value;
					VisualStateManager.GoToState(this, GetMediaTypeVisualState(item.Type), true);
					_currentMediaOpened = true;
				}
			}
			catch (TaskCanceledException) { /* this is an expected behavior if the task is canceled */ }
			catch (Exception e)
			{
				this.Log().Warn("Failed to open preview image", e);
			}
		}

		/// <summary>
		/// Any MediaItemType other than Image or Video maps to the Unknown state.
		/// </summary>
		private string GetMediaTypeVisualState(MediaItemType type)
		{
			switch (type)
			{
				case MediaItemType.Image:
					return ImageMediaTypeVisualStateName;
				case MediaItemType.Video:
					return VideoMediaTypeVisualStateName;
				default:
					return UnknownMediaTypeVisualStateName;
			}
		}
	}
}
