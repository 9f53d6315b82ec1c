// Part of the stand-in for the Windows Runtime.
using System;
using System.IO;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Graphics.Imaging
{
	/// <summary>
	/// Writes an image to a stream. Transcoding without a change (no rotation, the same size) writes the decoder's
	/// bytes as they are; the stand-in has no pixel codec, so a real rescale or rotation fails with NotSupportedException.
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
				if (!BitmapTransform.IsIdentityFor(_source.PixelWidth, _source.PixelHeight))
				{
					throw new NotSupportedException("The stand-in for the Windows Runtime has no image codec to scale or rotate images.");
				}
				var target = _stream.AsStream();
				target.SetLength(0);
				await target.WriteAsync(_source.Encoded, 0, _source.Encoded.Length, ct).ConfigureAwait(false);
				await target.FlushAsync(ct).ConfigureAwait(false);
			});
		}
	}
}
