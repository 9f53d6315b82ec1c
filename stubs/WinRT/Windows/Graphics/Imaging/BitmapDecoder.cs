// Part of the stand-in for the Windows Runtime.
using System;
using System.IO;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Graphics.Imaging
{
	/// <summary>
	/// Reads an encoded image (PNG, JPEG, GIF, BMP): the header gives format, pixel size and orientation. The stand-in
	/// decodes the pixels of PNG and (sequential) JPEG images; for the other formats it has no pixel codec.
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

		/// <summary>
		/// The pixels after the transform, as BGRA8 or RGBA8 with the alpha mode asked for (PNG and JPEG images); with
		/// <see cref="ExifOrientationMode.RespectExifOrientation"/> a JPEG is first turned upright as its EXIF tag says.
		/// </summary>
		public IAsyncOperation<PixelDataProvider> GetPixelDataAsync(
			BitmapPixelFormat pixelFormat,
			BitmapAlphaMode alphaMode,
			BitmapTransform transform,
			ExifOrientationMode exifOrientationMode,
			ColorManagementMode colorManagementMode)
		{
			if (pixelFormat != BitmapPixelFormat.Bgra8 && pixelFormat != BitmapPixelFormat.Rgba8)
			{
				throw new ArgumentException("Only the Bgra8 and Rgba8 formats are given out.", nameof(pixelFormat));
			}
			return AsyncInfo.Run(ct => global::System.Threading.Tasks.Task.Run(() =>
			{
				var decoded = Decode();
				if (exifOrientationMode == ExifOrientationMode.RespectExifOrientation) decoded = decoded.Rotate(UprightRotation);
				var image = (transform ?? new BitmapTransform()).Apply(decoded);
				var pixels = pixelFormat == BitmapPixelFormat.Bgra8 ? image.ToBgra() : (byte[])image.Rgba.Clone();
				for (var i = 0; i < pixels.Length; i += 4)
				{
					if (alphaMode == BitmapAlphaMode.Ignore)
					{
						pixels[i + 3] = 255;
					}
					else if (alphaMode == BitmapAlphaMode.Premultiplied && pixels[i + 3] != 255)
					{
						for (var c = 0; c < 3; c++) pixels[i + c] = (byte)((pixels[i + c] * pixels[i + 3] + 127) / 255);
					}
				}
				return new PixelDataProvider(pixels);
			}, ct));
		}

		/// <summary>The decoded pixels (PNG and JPEG: the stand-in has no codec for the other formats).</summary>
		internal PixelImage Decode()
		{
			if (Header.ContentType == "image/png") return PngCodec.Decode(Encoded);
			if (Header.ContentType == "image/jpeg") return JpegDecoder.Decode(Encoded);
			throw new NotSupportedException("The stand-in for the Windows Runtime decodes the pixels of PNG and JPEG images only, not " + Header.ContentType + ".");
		}

		/// <summary>Encodes pixels in this image's format (PNG or JPEG).</summary>
		internal byte[] Encode(PixelImage image)
		{
			if (Header.ContentType == "image/png") return PngCodec.Encode(image);
			if (Header.ContentType == "image/jpeg") return JpegEncoder.Encode(image);
			throw new NotSupportedException("The stand-in for the Windows Runtime encodes PNG and JPEG images only, not " + Header.ContentType + ".");
		}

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
