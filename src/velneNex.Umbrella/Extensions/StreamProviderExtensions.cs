using System;
using System.IO;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Services.BackgroundTransfer;
using Windows.Storage.Streams;

namespace velneNex.Umbrella.Extensions
{
	public static class StreamProviderExtensions
	{
		/// <summary>
		/// Opens the provider's content for reading, as a platform stream (for a bitmap source,
		/// a media element…), when subscribed to.
		/// </summary>
		public static IAsyncValue<IRandomAccessStream> ToRandomAccessStream(this IStreamProvider provider)
		{
			if (provider == null)
			{
				throw new ArgumentNullException("provider");
			}

			return AsyncValue.FromTask(async ct =>
			{
				var stream = await provider.GetStream(ct, StreamMode.Read);
				return stream.AsRandomAccessStream();
			});
		}

		/// <summary>
		/// A provider over an already opened platform stream (a picked photo…). Each read gets
		/// its own view of the content from its start; the content cannot be written.
		/// </summary>
		public static IStreamProvider ToStreamProvider(this IRandomAccessStreamWithContentType stream)
		{
			if (stream == null)
			{
				throw new ArgumentNullException("stream");
			}

			return new RandomAccessStreamProvider(stream);
		}

		private sealed class RandomAccessStreamProvider : IStreamProvider
		{
			private readonly IRandomAccessStreamWithContentType _stream;

			public RandomAccessStreamProvider(IRandomAccessStreamWithContentType stream)
			{
				_stream = stream;
			}

			public string ContentType
			{
				get { return _stream.ContentType; }
			}

			public Task<Stream> GetStream(CancellationToken ct, StreamMode mode, IScheduler scheduler = null)
			{
				if (mode != StreamMode.Read)
				{
					throw new NotSupportedException("The content of a picked stream can only be read.");
				}

				ct.ThrowIfCancellationRequested();
				return Task.FromResult(_stream.GetInputStreamAt(0).AsStreamForRead());
			}

			/// <summary>
			/// The content belongs to whoever gave the stream: deleting only releases the stream.
			/// </summary>
			public IAsyncValue<Unit> Delete(IScheduler scheduler)
			{
				return AsyncValue.DeferredStart(() => _stream.Dispose(), scheduler);
			}
		}
	}
}
