// Part of the stand-in for the Windows Runtime.
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Storage.Streams;
using Windows.UI.Core;

namespace Windows.UI.Xaml.Media.Imaging
{
	/// <summary>A bitmap read from a stream; its pixel size comes from the image header (PNG, JPEG, GIF, BMP).</summary>
	public class BitmapSource : ImageSource
	{
		protected BitmapSource()
		{
		}

		public static DependencyProperty PixelWidthProperty { get; } = DependencyProperty.Register("PixelWidth", typeof(int), typeof(BitmapSource), new PropertyMetadata(0));
		public static DependencyProperty PixelHeightProperty { get; } = DependencyProperty.Register("PixelHeight", typeof(int), typeof(BitmapSource), new PropertyMetadata(0));

		public int PixelWidth { get => (int)GetValue(PixelWidthProperty); private set => SetValue(PixelWidthProperty, value); }
		public int PixelHeight { get => (int)GetValue(PixelHeightProperty); private set => SetValue(PixelHeightProperty, value); }

		/// <summary>The encoded image last read.</summary>
		internal byte[] Data { get; private set; }

		public void SetSource(IRandomAccessStream streamSource)
		{
			if (streamSource == null) throw new ArgumentNullException(nameof(streamSource));
			var stream = streamSource.AsStream();
			using (var copy = new MemoryStream())
			{
				stream.CopyTo(copy);
				Load(copy.ToArray());
			}
		}

		public IAsyncAction SetSourceAsync(IRandomAccessStream streamSource)
		{
			if (streamSource == null) throw new ArgumentNullException(nameof(streamSource));
			return AsyncInfo.Run(async ct =>
			{
				var stream = streamSource.AsStream();
				using (var copy = new MemoryStream())
				{
					await stream.CopyToAsync(copy, 81920, ct).ConfigureAwait(false);
					var bytes = copy.ToArray();
					var dispatcher = Dispatcher;
					if (dispatcher.HasThreadAccess) Load(bytes);
					else await dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => Load(bytes)).AsTask(ct).ConfigureAwait(false);
				}
			});
		}

		/// <summary>Takes the encoded bytes; throws when they are no image this stand-in can read the size of.</summary>
		internal void Load(byte[] bytes)
		{
			var header = Windows.Graphics.Imaging.ImageHeader.Read(bytes) ?? throw new ArgumentException("The data is not an image (PNG, JPEG, GIF or BMP).");
			Data = bytes;
			PixelWidth = (int)header.Width;
			PixelHeight = (int)header.Height;
		}
	}
}
