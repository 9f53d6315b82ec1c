// Part of the stand-in for the Windows Runtime.
using System;
using System.IO;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using StbImageSharp;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Graphics.Imaging
{
	/// <summary>
	/// Reads an encoded image (PNG, JPEG, GIF, BMP): the header gives format, pixel size and orientation; StbImageSharp
	/// decodes the pixels.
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

		public static IAsyncOperation<BitmapDecoder> CreateAsync(IRandomAccessStream stream)
		{
			if (stream == null) throw new ArgumentNullException(nameof(stream));
			return AsyncInfo.Run(async ct =>
			{
				var copy = new MemoryStream();
				await stream.AsStream().CopyToAsync(copy, 81920, ct).ConfigureAwait(false);
				var encoded = copy.ToArray();
				var header = ImageHeader.Read(encoded)
					?? throw new NotSupportedException("The stream does not hold an image in a known format (PNG, JPEG, GIF, BMP).");
				return new BitmapDecoder(encoded, header);
			});
		}

		public IAsyncOperation<BitmapFrame> GetFrameAsync(uint frameIndex)
		{
			if (frameIndex != 0) throw new ArgumentOutOfRangeException(nameof(frameIndex));
			return AsyncInfo.FromResult(new BitmapFrame(PixelWidth, PixelHeight));
		}

		/// <summary>
		/// The pixels as BGRA8 with straight alpha (the one format the stand-in gives out), turned upright as a JPEG's
		/// EXIF tag says, then transformed.
		/// </summary>
		public IAsyncOperation<PixelDataProvider> GetPixelDataAsync(
			BitmapPixelFormat pixelFormat,
			BitmapAlphaMode alphaMode,
			BitmapTransform transform,
			ExifOrientationMode exifOrientationMode,
			ColorManagementMode colorManagementMode)
		{
			return AsyncInfo.Run(ct => Task.Run(() =>
			{
				var upright = new BitmapTransform { Rotation = UprightRotation }.Apply(Decode());
				var pixels = (transform ?? new BitmapTransform()).Apply(upright).Data;
				for (var i = 0; i < pixels.Length; i += 4) (pixels[i], pixels[i + 2]) = (pixels[i + 2], pixels[i]);
				return new PixelDataProvider(pixels);
			}, ct));
		}

		/// <summary>The pixels, 8-bit RGBA with straight alpha, decoded by StbImageSharp.</summary>
		internal ImageResult Decode() => ImageResult.FromMemory(Encoded, ColorComponents.RedGreenBlueAlpha);

		/// <summary>The clockwise turn that makes the image upright, from its EXIF orientation (flips are not undone).</summary>
		private BitmapRotation UprightRotation
		{
			get
			{
				switch (Header.ExifOrientation)
				{
					case 3: return BitmapRotation.Clockwise180Degrees;
					case 6: return BitmapRotation.Clockwise90Degrees;
					case 8: return BitmapRotation.Clockwise270Degrees;
					default: return BitmapRotation.None;
				}
			}
		}
	}
}
