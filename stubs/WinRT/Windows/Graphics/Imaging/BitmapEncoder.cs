// Part of the stand-in for the Windows Runtime.
using System;
using System.IO;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Graphics.Imaging
{
	/// <summary>
	/// Writes an image to a stream, in the decoder's format. Transcoding without a change (no rotation, the same size)
	/// writes the decoder's bytes as they are; a rescale or rotation is done for PNG and JPEG images (the stand-in has
	/// no codec for the other formats: NotSupportedException). A re-encoded JPEG carries no EXIF data.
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
					: _source.Encode(BitmapTransform.Apply(_source.Decode()));
				var target = _stream.AsStream();
				target.SetLength(0);
				await target.WriteAsync(bytes, 0, bytes.Length, ct).ConfigureAwait(false);
				await target.FlushAsync(ct).ConfigureAwait(false);
			});
		}
	}
}
