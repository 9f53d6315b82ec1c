// Part of the stand-in for the Windows Runtime.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.UI.Core;

namespace Windows.UI.Xaml.Media.Imaging
{
	/// <summary>
	/// A bitmap from a URI: http(s) addresses are downloaded, file and ms-appdata addresses read from disk;
	/// ImageOpened is raised once the data is read as an image, ImageFailed otherwise.
	/// </summary>
	public sealed class BitmapImage : BitmapSource
	{
		private static readonly HttpClient _http = new HttpClient();

		public BitmapImage()
		{
		}

		public BitmapImage(Uri uriSource)
		{
			UriSource = uriSource;
		}

		public static DependencyProperty UriSourceProperty { get; } = DependencyProperty.Register("UriSource", typeof(Uri), typeof(BitmapImage), new PropertyMetadata(null, OnUriSourceChanged));
		public static DependencyProperty CreateOptionsProperty { get; } = DependencyProperty.Register("CreateOptions", typeof(BitmapCreateOptions), typeof(BitmapImage), new PropertyMetadata(BitmapCreateOptions.None));
		/// <summary>
		/// This stub stores DecodePixelWidth and DecodePixelHeight but never reads them. The
		/// Windows Runtime decodes the image at that size.
		/// </summary>
		public static DependencyProperty DecodePixelWidthProperty { get; } = DependencyProperty.Register("DecodePixelWidth", typeof(int), typeof(BitmapImage), new PropertyMetadata(0));
		public static DependencyProperty DecodePixelHeightProperty { get; } = DependencyProperty.Register("DecodePixelHeight", typeof(int), typeof(BitmapImage), new PropertyMetadata(0));

		public Uri UriSource { get => (Uri)GetValue(UriSourceProperty); set => SetValue(UriSourceProperty, value); }
		public BitmapCreateOptions CreateOptions { get => (BitmapCreateOptions)GetValue(CreateOptionsProperty); set => SetValue(CreateOptionsProperty, value); }
		public int DecodePixelWidth { get => (int)GetValue(DecodePixelWidthProperty); set => SetValue(DecodePixelWidthProperty, value); }
		public int DecodePixelHeight { get => (int)GetValue(DecodePixelHeightProperty); set => SetValue(DecodePixelHeightProperty, value); }

		public event RoutedEventHandler ImageOpened;

		public event ExceptionRoutedEventHandler ImageFailed;

		private static void OnUriSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if (e.NewValue is Uri uri) ((BitmapImage)d).StartLoading(uri);
		}

		private void StartLoading(Uri uri)
		{
			var dispatcher = Dispatcher;
			Task.Run(async () =>
			{
				byte[] bytes = null;
				string error = null;
				try
				{
					bytes = await Fetch(uri).ConfigureAwait(false);
				}
				catch (Exception ex)
				{
					error = ex.Message;
				}
				dispatcher.Post(CoreDispatcherPriority.Normal, () =>
				{
					if (!Equals(UriSource, uri)) return;
					if (bytes != null)
					{
						try
						{
							Load(bytes);
							ImageOpened?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
							return;
						}
						catch (Exception ex)
						{
							error = ex.Message;
						}
					}
					ImageFailed?.Invoke(this, new ExceptionRoutedEventArgs(error ?? "E_NETWORK_ERROR") { OriginalSource = this });
				});
			});
		}

		private static async Task<byte[]> Fetch(Uri uri)
		{
			if (!uri.IsAbsoluteUri) throw new ArgumentException("The image address is not absolute.");
			switch (uri.Scheme)
			{
				case "http":
				case "https":
					return await _http.GetByteArrayAsync(uri).ConfigureAwait(false);
				case "file":
					return await File.ReadAllBytesAsync(uri.LocalPath).ConfigureAwait(false);
				// Only the local folder is read here. The Windows Runtime also opens roaming and
				// temp app data.
				case "ms-appdata":
					var path = Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/');
					var local = "local/";
					if (!path.StartsWith(local, StringComparison.OrdinalIgnoreCase)) throw new FileNotFoundException("Only ms-appdata:///local/ is kept.", path);
					var folder = ApplicationData.Current.LocalFolder.Path;
					return await File.ReadAllBytesAsync(Path.Combine(folder, path.Substring(local.Length).Replace('/', Path.DirectorySeparatorChar))).ConfigureAwait(false);
				// ms-appx and every other scheme fail here and raise ImageFailed. The Windows
				// Runtime loads ms-appx files from the app package.
				default:
					throw new FileNotFoundException("The app package has no file at " + uri + ".");
			}
		}
	}
}
