// Part of the stand-in for the Windows Runtime.
using System;
using System.IO;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Graphics.Imaging
{
	/// <summary>
	/// Reads an encoded image (PNG, JPEG, GIF, BMP). The stand-in reads the header (format, pixel size, orientation)
	/// and keeps the encoded bytes; it has no pixel codec, so it cannot hand out decoded pixels.
	/// </summary>
	public sealed class BitmapDecoder
	{
		private BitmapDecoder(byte[] encoded, ImageHeader header)
		{
			Encoded = encoded;
			Header = header;
		}

		internal byte[] Encoded { get; }

		internal ImageHeader Header { get; }

		public uint PixelWidth => Header.Width;

		public uint PixelHeight => Header.Height;

		public uint FrameCount => 1;

		public static IAsyncOperation<BitmapDecoder> CreateAsync(IRandomAccessStream stream)
		{
			if (stream == null) throw new ArgumentNullException(nameof(stream));
			return AsyncInfo.Run(async ct =>
			{
				var source = stream.AsStream();
				var copy = new MemoryStream();
				await source.CopyToAsync(copy, 81920, ct).ConfigureAwait(false);
				copy.Position = 0;
				var header = ImageHeader.Read(copy)
					?? throw new NotSupportedException("The stream does not hold an image in a known format (PNG, JPEG, GIF, BMP).");
				return new BitmapDecoder(copy.ToArray(), header);
			});
		}

		public IAsyncOperation<BitmapFrame> GetFrameAsync(uint frameIndex)
		{
			if (frameIndex != 0) throw new ArgumentOutOfRangeException(nameof(frameIndex));
			return AsyncInfo.FromResult(new BitmapFrame(PixelWidth, PixelHeight));
		}

		public IAsyncOperation<PixelDataProvider> GetPixelDataAsync(
			BitmapPixelFormat pixelFormat,
			BitmapAlphaMode alphaMode,
			BitmapTransform transform,
			ExifOrientationMode exifOrientationMode,
			ColorManagementMode colorManagementMode)
			=> AsyncInfo.FromException<PixelDataProvider>(new NotSupportedException("The stand-in for the Windows Runtime has no image codec to decode pixels."));
	}
}
