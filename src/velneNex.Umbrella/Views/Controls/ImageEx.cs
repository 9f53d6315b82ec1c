/*
 * Displays an image loaded asynchronously from a URI, a string, a stream, a BitmapImage or a
 * storage item, with a second default image shown until the main one is ready and a template
 * visual state for each stage. Both images go through UpdateImageSource. On the dispatcher it
 * awaits CreateImageLoaded on a background scheduler, then starts the optional translation
 * storyboard, marks the source opened and changes visual state or opacity. Each image's load is
 * held in its own SerialDisposable, so setting a new source disposes the pending load. The first
 * measure pass supplies the target size used for decoding, and the main image does not load until
 * OnApplyTemplate has captured a dispatcher.
 */
#region

using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage;
using Windows.Storage.FileProperties;
using Windows.Storage.Streams;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Media.Imaging;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Client;
using velneNex.Umbrella.Client.Extensions;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Views.Contracts;
using velneNex.Umbrella.Views.Extensions;

// This project is best viewed using tab-width = 3, indent-size = 3.

#endregion

namespace velneNex.Umbrella.Views.Controls
{
	[TemplatePart(Name = DefaultPartName, Type = typeof (Image))]
	[TemplatePart(Name = ImagePartName, Type = typeof (Image))]
	[TemplatePart(Name = BorderPartName, Type = typeof (Border))]
	[TemplateVisualState(Name = NoneStateName, GroupName = StateGroupName)]
	[TemplateVisualState(Name = DefaultVisibleStateName, GroupName = StateGroupName)]
	[TemplateVisualState(Name = ImageVisibleStateName, GroupName = StateGroupName)]
	public class ImageEx : Control
	{
		#region Fields

		private const string StateGroupName = "ImageGroup";
		private const string NoneStateName = "None";
		private const string DefaultVisibleStateName = "DefaultVisible";
		private const string ImageVisibleStateName = "ImageVisible";
		private const string DefaultPartName = "PART_DefaultImage";
		private const string ImagePartName = "PART_Image";
		private const string BorderPartName = "PART_ImageExBorder";
		/// <summary>
		/// Resource key looked up in the border's Resources to find the optional translation
		/// storyboard.
		/// </summary>
		private const string ImageExTranslationAnimationPartName = "PART_ImageExTranslationAnimation";

		private Border _imageExBorder;
		private Storyboard _animationStoryboard;
		private bool _useTranslationAnimation;
		/// <summary>
		/// Records the first available size MeasureOverride receives; once it is set, later measure
		/// passes do not start new loads.
		/// </summary>
		private Size? _lastSize;
		private Image _defaultImage;
		private Image _image;
		/// <summary>
		/// The last visual state requested through GoToState. Both visibility selectors compare it
		/// with ImageVisible, so once the main image is shown, a later default-image load does not
		/// switch the state back.
		/// </summary>
		private string _lastState;
		private Uri _ErrorImageSource;
		private IScheduler _dispatcher;
		/// <summary>
		/// Once true, UpdateDefaultSource skips loading until SetDefaultSource resets it. A null
		/// source also sets it to true.
		/// </summary>
		private bool _currentDefaultSourceOpened;
		private readonly SerialDisposable _currentDefaultImageOpening = new SerialDisposable();
		/// <summary>
		/// Same role for the main image: loads are skipped while it is true, and only SetSource
		/// resets it.
		/// </summary>
		private bool _currentSourceOpened;
		private readonly SerialDisposable _currentSourceOpening = new SerialDisposable();
		/// <summary>
		/// The last main source requested. An equal source is not reloaded, and the value is
		/// cleared when a pending load is disposed before it finishes, so that source can be tried
		/// again.
		/// </summary>
		private object _currentSource;

		#endregion Fields

		#region Properties

		/// <summary>
		/// Static and shared by all instances; SetImage uses it to fetch streams when
		/// ForceManualDownload is on.
		/// </summary>
		public static IWebRequestCreate WebRequestProvider
		{
			get => _webRequestProvider;
			set => _webRequestProvider = value;
		}

		/// <summary>
		/// When false, loads pass an empty size, so the image is decoded at its natural size.
		/// </summary>
		public bool UseTargetSize
		{
			get => (bool) GetValue(UseTargetSizeProperty);
			set => SetValue(UseTargetSizeProperty, value);
		}

		public bool UseTranslationAnimation
		{
			get => (bool) GetValue(UseTranslationAnimationProperty);
			set => SetValue(UseTranslationAnimationProperty, value);
		}

		/// <summary>
		/// When true, storage items are loaded through GetThumbnailAsync instead of being opened
		/// whole.
		/// </summary>
		public bool UseThumbnail
		{
			get => (bool) GetValue(UseThumbnailProperty);
			set => SetValue(UseThumbnailProperty, value);
		}

		public IImageProcessing ImageProcessing
		{
			get => (IImageProcessing) GetValue(ImageProcessingProperty);
			set => SetValue(ImageProcessingProperty, value);
		}

		#region ImageCodecSelector

		/// <summary>
		/// Only copies the value into _useTranslationAnimation, which each load reads after
		/// decoding.
		/// </summary>
		public static void OnUseTranslationAnimationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((ImageEx)d).SetUseTranslationAnimation((bool)e.NewValue);
		}

		#endregion ImageCodecSelector

		#region ThumbnailProcessor

		/// <summary>
		/// Requests a reload of the main image; UpdateSource acts on it only while the current
		/// source has not finished opening.
		/// </summary>
		private static void OnUseThumbnailChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((ImageEx) d).UpdateSource();
		}

		private static void OnImageProcessingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		}
		#endregion ThumbnailProcessor

		#region BitmapCreateOptions, DefaultBitmapCreateOptions

		/// <summary>
		/// Plain property passed to decoding of the default image.
		/// </summary>
		public BitmapCreateOptions DefaultImageCreateOptions { get; set; }

		public BitmapCreateOptions ImageCreateOptions { get; set; }

		#endregion BitmapCreateOptions, DefaultBitmapCreateOptions

		/// <summary>
		/// When set, remote URIs are downloaded through WebRequestProvider and decoded from the
		/// stream, instead of being handed to the image loader directly.
		/// </summary>
		public bool ForceManualDownload { get; set; }
		#endregion Properties

		#region Control Implementation

		protected override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// Find the named elements in the template so we can hide & show them appropriately.
			_defaultImage = GetTemplateChild<Image>(DefaultPartName);
			_image = GetTemplateChild<Image>(ImagePartName);
			_imageExBorder = GetTemplateChild<Border>(BorderPartName);
			_dispatcher = this.GetDispatcherScheduler().AsSafe();

			SetAnimationStoryboardFromResources();
			SetUseTranslationAnimation(UseTranslationAnimation);
		}

		/// <summary>
		/// Logs an error when a part is absent but still returns null; UpdateImageSource treats a
		/// null image as nothing to load.
		/// </summary>
		private T GetTemplateChild<T>(string name) where T : DependencyObject
		{
			var template = GetTemplateChild(name) as T;

			if (null == template)
			{
				this.Log().Error(name + " must be defined in the template");
			}
			return template;
		}

		private void Update(Size size)
		{
			UpdateDefaultSource(size: size);
			UpdateSource(size: size);
		}

		/// <summary>
		/// Example: the first pass with 300×∞ starts both loads at that size, and later passes with
		/// other sizes change nothing.
		/// </summary>
		protected override Size MeasureOverride(Size availableSize)
		{
			if (!_lastSize.HasValue)
			{
				_lastSize = availableSize;
				Update(availableSize);
			}
			return base.MeasureOverride(availableSize);
		}

		/// <summary>
		/// The storyboard is optional; without the border or the key, no animation runs.
		/// </summary>
		private void SetAnimationStoryboardFromResources()
		{
			if (_imageExBorder != null && _imageExBorder.Resources.ContainsKey(ImageExTranslationAnimationPartName))
			{
				_animationStoryboard = _imageExBorder.Resources[ImageExTranslationAnimationPartName] as Storyboard;
			}
		}

		private void SetUseTranslationAnimation(bool useTranslationAnimation)
		{
			_useTranslationAnimation = useTranslationAnimation;
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			UpdateSource();
			UpdateDefaultSource();
		}

		private void OnUnloaded(object sender, RoutedEventArgs e)
		{
			_currentSourceOpening.Disposable = null;
			_currentDefaultImageOpening.Disposable = null;
		}

		private static IWebRequestCreate _webRequestProvider = new WebRequestCreate();
		#endregion Control Implementation

		#region Source

		public object Source
		{
			get => GetValue(SourceProperty);
			set => SetValue(SourceProperty, value);
		}

		public object DefaultSource
		{
			get => GetValue(DefaultSourceProperty);
			set => SetValue(DefaultSourceProperty, value);
		}

		#endregion Source

		#region ErrorImageSource

		public Uri ErrorImageSource
		{
			get => (Uri)GetValue(ErrorImageSourceProperty);
			set => SetValue(ErrorImageSourceProperty, value);
		}

		#endregion ErrorImageSource

		#region Stretch, DefaultStretch

		public Stretch Stretch
		{
			get => (Stretch)GetValue(StretchProperty);
			set => SetValue(StretchProperty, value);
		}

		public Stretch DefaultStretch
		{
			get => (Stretch)GetValue(DefaultStretchProperty);
			set => SetValue(DefaultStretchProperty, value);
		}

		#endregion Stretch, DefaultStretch

		#region UseAnimations

		public bool UseAnimations
		{
			get => (bool)GetValue(UseAnimationsProperty);
			set => SetValue(UseAnimationsProperty, value);
		}

		#endregion UseAnimations

		#region Dependency Properties

		public static readonly DependencyProperty UseTargetSizeProperty =
			DependencyProperty.RegisterAttached("UseTargetSize", typeof(bool), typeof(ImageEx), new PropertyMetadata(true, OnUseAnimationsChanged));

		public static readonly DependencyProperty UseTranslationAnimationProperty =
			DependencyProperty.RegisterAttached("UseTranslationAnimation", typeof(bool), typeof(ImageEx), new PropertyMetadata(true, OnUseTranslationAnimationChanged));

		public static readonly DependencyProperty UseThumbnailProperty =
			DependencyProperty.Register("UseThumbnail", typeof(bool), typeof(ImageEx), new PropertyMetadata(false, OnUseThumbnailChanged));

		public static readonly DependencyProperty ImageProcessingProperty =
			DependencyProperty.Register("ImageProcessing", typeof(IImageProcessing), typeof(ImageEx), new PropertyMetadata(null, OnImageProcessingChanged));

		/// <summary>
		/// A change resets the opened flag and starts loading the new main source.
		/// </summary>
		public static readonly DependencyProperty SourceProperty =
			DependencyProperty.RegisterAttached("Source", typeof(object), typeof(ImageEx), new PropertyMetadata(null, OnSourceChanged));

		/// <summary>
		/// The callback casts to Uri, so any other value arrives as null. UpdateDefaultSource then
		/// falls back to the DefaultSource property, which still holds the original object, so a
		/// string default still loads.
		/// </summary>
		public static readonly DependencyProperty DefaultSourceProperty =
			DependencyProperty.RegisterAttached("DefaultSource", typeof(object), typeof(ImageEx), new PropertyMetadata(null, OnDefaultSourceChanged));

		public static readonly DependencyProperty ErrorImageSourceProperty =
			DependencyProperty.RegisterAttached("ErrorImageSource", typeof(Uri), typeof(ImageEx), new PropertyMetadata(null, OnErrorImageSourceChanged));

		/// <summary>
		/// Defaults to UniformToFill, while DefaultStretch defaults to None; neither has a change
		/// callback.
		/// </summary>
		public static readonly DependencyProperty StretchProperty =
			DependencyProperty.RegisterAttached("Stretch", typeof(Stretch), typeof(ImageEx), new PropertyMetadata(Stretch.UniformToFill, null));

		public static readonly DependencyProperty DefaultStretchProperty =
			DependencyProperty.RegisterAttached("DefaultStretch", typeof(Stretch), typeof(ImageEx), new PropertyMetadata(Stretch.None, null));

		public static readonly DependencyProperty UseAnimationsProperty =
			DependencyProperty.RegisterAttached("UseAnimations", typeof(bool), typeof(ImageEx), new PropertyMetadata(true, OnUseAnimationsChanged));

		#endregion Dependency Properties

		#region Source Mangagement

		public static void OnSourceChanged(object d, DependencyPropertyChangedEventArgs e)
		{
			((ImageEx)d).SetSource(e.NewValue);
		}

		public static void OnDefaultSourceChanged(object d, DependencyPropertyChangedEventArgs e)
		{
			((ImageEx)d).SetDefaultSource(e.NewValue as Uri);
		}

		public static void OnErrorImageSourceChanged(object d, DependencyPropertyChangedEventArgs e)
		{
			((ImageEx)d).SetErrorImageSource(e.NewValue as Uri);
		}

		#endregion Source Mangagement

		#region UseAnimations

		public static void OnUseAnimationsChanged(object d, DependencyPropertyChangedEventArgs e)
		{
			((ImageEx)d).SetUseAnimations((bool)e.NewValue);
		}
		#endregion UseAnimations

		#region DualDisplay Management

		private void SetUseAnimations(bool useAnimations)
		{
		}

		private void SetErrorImageSource(Uri uri)
		{
			_ErrorImageSource = uri;
		}

		private void SetDefaultSource(object defaultSource)
		{
			_currentDefaultSourceOpened = false;
			UpdateDefaultSource(defaultSource: defaultSource);
		}

		private void SetSource(object source)
		{
			_currentSourceOpened = false;
			UpdateSource(source);
		}

		/// <summary>
		/// The state is recorded before the transition, so the visibility selectors see it at once.
		/// </summary>
		private void GoToState(string visibleState)
		{
			_lastState = visibleState;
			VisualStateManager.GoToState(this, visibleState, true);
		}

		/// <summary>
		/// Without animations, only the image opacity is set to 1 and _lastState is not updated.
		/// Example: with UseAnimations false, _lastState stays null and both selectors always pass.
		/// </summary>
		private void Show(Func<string, bool> visibilitySelector, string targetVisualState, Image targetImage)
		{
			if (visibilitySelector(targetVisualState))
			{
				if (UseAnimations)
				{
					GoToState(targetVisualState);
				}
				else
				{
					targetImage.Opacity = 1;
				}
			}
		}
		#endregion DualDisplay Management

		/// <summary>
		/// For the default image, the visible state is DefaultVisible and a null source sends the
		/// control to None.
		/// </summary>
		private void UpdateDefaultSource(object defaultSource = null, Size size = new Size())
		{
			if (!_currentDefaultSourceOpened)
			{
				defaultSource = defaultSource ?? DefaultSource;

				_currentDefaultImageOpening.Disposable = UpdateImageSource(
					_defaultImage,
					defaultSource,
					DefaultImageCreateOptions,
					size,
					ImageProcessing,
					DefaultVisibleStateName,
					NoneStateName,
					(state) => _lastState != ImageVisibleStateName,
					() =>
					{
						 _currentDefaultSourceOpened = true;
					});
			}
		}

		/// <summary>
		/// For the main image, the state to use when there is no source is DefaultVisible, so
		/// clearing Source brings the default image back.
		/// </summary>
		private void UpdateSource(object source = null, Size size = new Size())
		{
			if (_dispatcher == null)
			{
				return;
			}
			if (!_currentSourceOpened)
			{
				source = source ?? Source;
				// Only a non-null previous source is compared, so a null source never
				// short-circuits here.
				if (_currentSource != null && _currentSource.Equals(source))
				{
					return;
				}
				_currentSource = source;

				_currentSourceOpening.Disposable = UpdateImageSource(
					_image,
					source,
					ImageCreateOptions,
					size,
					ImageProcessing,
					ImageVisibleStateName,
					DefaultVisibleStateName,
					(state) => _lastState != ImageVisibleStateName,
					() =>
					{
						 _currentSourceOpened = true;
					});
			}
		}

		/// <summary>
		/// Returns a disposable that cancels the scheduled load, or null when there is no image
		/// part or the source is null.
		/// </summary>
		private IDisposable UpdateImageSource(
			Image image,
			object source,
			BitmapCreateOptions createOptions,
			Size size,
			IImageProcessing imageProcessing,
			string visibleState,
			string invisibleState,
			Func<string, bool> visibilitySelector,
			Action onSourceLoaded)
		{
			if (image == null)
			{
				return null;
			}

			// If we know our target size, always try to resize the image.  If we 
			// don't know, don't resize it.
			//
			if (UseTargetSize)
			{
				// An unspecified size falls back to the image's RenderSize, which is 0×0 before
				// the first layout.
				if (size == new Size())
				{
					size = image.RenderSize;
				}
			}
			else
			{
				size = new Size();
			}

			// A null source counts as opened right away; the image is hidden and its Source
			// cleared.
			if (source == null)
			{
				onSourceLoaded();

				if (UseAnimations)
				{
					GoToState(invisibleState);
				}
				else
				{
					image.Opacity = 0;
				}
				image.Source = null;
			}
			else
			{
				var backgroundScheduler = Schedulers.Default;
				// Set only after a load completes; if the returned disposable runs first,
				// _currentSource is cleared so the same source can load again.
				var done = false;

				// Read now, on the UI thread, because CreateImageLoaded runs on the background
				// scheduler, where dependency properties cannot be read.
				var useThumbnail = UseThumbnail;
				var disposable = _dispatcher.Schedule(
					async ct =>
					{
						try
						{
							await backgroundScheduler.Run(ct2 => CreateImageLoaded(ct2, image, source, createOptions, size, imageProcessing, useThumbnail), ct);

							// After the image was decoded, start the animation
							//
							StartTransitionAnimation(_useTranslationAnimation);

							onSourceLoaded();

							// Set the current state
							//
							Show(visibilitySelector, visibleState, image);

							done = true;
						}
						catch (TaskCanceledException)
						{
						}
						catch (Exception ex)
						{
							this.Log().Warn("Failed to load image [{0}]".InvariantCultureFormat(GetHashCode()), ex);
							// On failure, the error image is shown if one is set, and then the
							// exception is rethrown. onSourceLoaded is skipped, so the source
							// stays unopened and a later call can retry.
							if (_ErrorImageSource != null)
							{
								image.Source = new BitmapImage(_ErrorImageSource);
								Show(visibilitySelector, visibleState, image);
							}
							throw;
						}
					});

				return Disposable.Create(
					() =>
						{
							if (!done)
							{
								this._currentSource = null;
							}
							disposable.Dispose();
						});
			}
			return null;
		}

		/// <summary>
		/// Chooses a loading path by the source's type, in order. A string that is a well-formed
		/// URI becomes a Uri first. A storage file with UseThumbnail gets its thumbnail stream, and
		/// without it is opened for reading; both recurse into the IRandomAccessStream branch. A
		/// source that matches no branch completes without setting anything.
		/// </summary>
		private async Task CreateImageLoaded(CancellationToken ct, Image image, object source, BitmapCreateOptions createOptions, Size size, IImageProcessing imageProcessing, bool useThumbnail)
		{
			var sourceAsString = source as string;
			if (sourceAsString != null && Uri.IsWellFormedUriString(sourceAsString, UriKind.RelativeOrAbsolute))
			{
				source = new Uri(sourceAsString, UriKind.RelativeOrAbsolute);
			}

			var sourceAsUri = source as Uri;
			// An empty URI string matches no later branch, so nothing is loaded for it.
			if (sourceAsUri != null && sourceAsUri.OriginalString.HasValue())
			{
				if (!sourceAsUri.IsLocalResource() && ForceManualDownload)
				{
					await SetImage(ct,
						image,
						sourceAsUri,
						async (token, stream) =>
						{
							using (stream)
							{
								// Do not use CreateOptions.DelayCreation here.  That will cause the loading to happen on the main thread.
								return await GetNativeDecoder(token, stream, createOptions, size);
							}
						});
				}
				else if (imageProcessing != null)
				{
					await image.ObserveImageLoaded(sourceAsUri, createOptions, imageProcessing, _dispatcher, size).FirstAsync(ct);
				}
				else
				{
					await image.ObserveImageLoaded(sourceAsUri, createOptions, size).FirstAsync(ct);
				}
			}
			else if (source is IRandomAccessStream)
			{
				await image.ObserveImageLoaded((IRandomAccessStream)source, createOptions, size).FirstAsync(ct);
			}
			else if (source is Stream)
			{
				IRandomAccessStream asyncAccessStream = await ConvertStreamToRandomAccessStream(ct, (Stream)source);
				await image.ObserveImageLoaded(asyncAccessStream, createOptions, size).FirstAsync(ct);
			}
			else if (source is BitmapImage)
			{
				await image.ObserveImageLoaded((BitmapImage)source).FirstAsync(ct);
			}
			else if (source is IStorageItemProperties && useThumbnail)
			{
				IStorageItemProperties sourceAsStorageItem = (IStorageItemProperties)source;

				// Asks for a thumbnail sized to the larger side of the target size.
				var thumbnail = await
					sourceAsStorageItem.GetThumbnailAsync(ThumbnailMode.PicturesView, (uint)Math.Max(size.Height, size.Width))
						.AsTask(ct);

				await CreateImageLoaded(ct, image, thumbnail, createOptions, size, imageProcessing, useThumbnail);
			}
			else if (source is IStorageFile)
			{
				IStorageFile sourceAsStorageFile = (IStorageFile)source;

				// The read stream is disposed only after the recursive load has finished with it.
				using (var stream = await sourceAsStorageFile.OpenReadAsync().AsTask(ct))
				{
					await CreateImageLoaded(ct, image, stream, createOptions, size, imageProcessing, useThumbnail);
				}
			}
		}

		private void StartTransitionAnimation(bool useTranslationAnimation)
		{
			if (useTranslationAnimation && _animationStoryboard != null)
			{
				_animationStoryboard.Begin();
			}
		}

		/// <summary>
		/// The stream is fetched on the default scheduler, but decoding and assigning image.Source
		/// happen on the dispatcher, because BitmapImage and Image must be used on the UI thread.
		/// </summary>
		private async Task SetImage(CancellationToken ct, Image image, Uri uri, Func<CancellationToken, Stream, Task<ImageSource>> decoderProvider)
		{
			using (var stream = await uri.GetStream(WebRequestProvider, Schedulers.Default).FirstAsync(ct))
			{
				await _dispatcher.Run(
						async token =>
						{
							var imageSource = await decoderProvider(token, stream);
							image.Source = imageSource;
						},
						ct
					);
			}
		}

		/// <summary>
		/// Sets one decode dimension. Example: 300×∞ sets DecodePixelWidth to 300; 300×200 sets
		/// only DecodePixelHeight to 200; 0×0 sets DecodePixelHeight to 0, the BitmapImage default.
		/// </summary>
		private async Task<ImageSource> GetNativeDecoder(CancellationToken ct, Stream stream, BitmapCreateOptions createOptions, Size decodeSize = new Size())
		{
			var image = new BitmapImage();
			image.CreateOptions = createOptions;
			if (decodeSize != Size.Empty)
			{
				if (double.IsInfinity(decodeSize.Height))
				{
					if (!double.IsInfinity(decodeSize.Width))
					{
						image.DecodePixelWidth = (int)decodeSize.Width;
					}
				}

				else
				{
					image.DecodePixelHeight = (int)decodeSize.Height;
				}
			}
			// The whole stream is buffered in memory, so its Size is known before decoding.
			var asyncAccessStream = await ConvertStreamToRandomAccessStream(ct, stream);

			// We should not do this for .Gif's but passing the file size
			// to SetSourceAsync makes gif's freeze.
			if (asyncAccessStream.Size > 0)
			{
				// https://msdn.microsoft.com/library/windows/apps/xaml/dn642685.aspx#load_large_images_fast_and_faptaptap
				// http://windows.uservoice.com/forums/143466-windows-app-platform/suggestions/3236366-take-advantage-of-the-known-file-size-in-the-bitm
				image.CreateOptions = BitmapCreateOptions.None;

				// An empty stream skips this call and returns a BitmapImage that has no source.
				await image.SetSourceAsync(asyncAccessStream).AsTask(ct);
			}

			return image;
		}

		//Convert stream to random access stream
		private async Task<IRandomAccessStream> ConvertStreamToRandomAccessStream(CancellationToken ct, Stream stream)
		{
			// The position is reset after copying so the random-access wrapper reads from the
			// start.
			var memoryStream = new MemoryStream();
			await stream.CopyToAsync(memoryStream);

			memoryStream.Position = 0;
			return memoryStream.AsRandomAccessStream();
		}
	}
}
