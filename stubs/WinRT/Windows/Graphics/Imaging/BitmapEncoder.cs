// Part of the stand-in for the Windows Runtime.
using System;
using System.IO;
using System.Runtime.InteropServices.WindowsRuntime;
using StbImageWriteSharp;
using Windows.Foundation;
using Windows.Storage.Streams;
using ImageResult = StbImageSharp.ImageResult;

namespace Windows.Graphics.Imaging
{
	/// <summary>
	/// Writes an image to a stream, in the decoder's format. Transcoding without a change (no rotation, the same size)
	/// writes the decoder's bytes as they are; otherwise StbImageWriteSharp encodes the transformed pixels (PNG, JPEG,
	/// BMP; there is no GIF encoder: NotSupportedException). A re-encoded JPEG carries no EXIF data.
	/// </summary>
	public sealed class BitmapEncoder
	{
		private readonly IRandomAccessStream _stream;
		private readonly BitmapDecoder _source;

		private BitmapEncoder(IRandomAccessStream stream, BitmapDecoder source)
		{
			_stream = stream;
			_source = source;
		}

		public BitmapTransform BitmapTransform { get; } = new BitmapTransform();

		public static IAsyncOperation<BitmapEncoder> CreateForTranscodingAsync(IRandomAccessStream stream, BitmapDecoder bitmapDecoder)
		{
			if (stream == null) throw new ArgumentNullException(nameof(stream));
			if (bitmapDecoder == null) throw new ArgumentNullException(nameof(bitmapDecoder));
			return AsyncInfo.FromResult(new BitmapEncoder(stream, bitmapDecoder));
		}

		public IAsyncAction FlushAsync()
		{
			return AsyncInfo.Run(async ct =>
			{
				var bytes = BitmapTransform.IsIdentityFor(_source.PixelWidth, _source.PixelHeight)
					? _source.Encoded
					: Encode(BitmapTransform.Apply(_source.Decode()), _source.Header.ContentType);
				var target = _stream.AsStream();
				target.SetLength(0);
				await target.WriteAsync(bytes, 0, bytes.Length, ct).ConfigureAwait(false);
				await target.FlushAsync(ct).ConfigureAwait(false);
			});
		}

		/// <summary>RGBA pixels encoded by StbImageWriteSharp as <paramref name="contentType"/> (PNG, JPEG at quality 90, BMP).</summary>
		internal static byte[] Encode(ImageResult image, string contentType)
		{
			var writer = new ImageWriter();
			using (var stream = new MemoryStream())
			{
				switch (contentType)
				{
					case "image/png": writer.WritePng(image.Data, image.Width, image.Height, ColorComponents.RedGreenBlueAlpha, stream); break;
					case "image/jpeg": writer.WriteJpg(image.Data, image.Width, image.Height, ColorComponents.RedGreenBlueAlpha, stream, 90); break;
					case "image/bmp": writer.WriteBmp(image.Data, image.Width, image.Height, ColorComponents.RedGreenBlueAlpha, stream); break;
					default: throw new NotSupportedException("The stand-in for the Windows Runtime encodes PNG, JPEG and BMP images only, not " + contentType + ".");
				}
				return stream.ToArray();
			}
		}
	}
}
