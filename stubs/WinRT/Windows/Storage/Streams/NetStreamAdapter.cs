// Part of the stand-in for the Windows Runtime.
using System;
using System.IO;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;

namespace Windows.Storage.Streams
{
	/// <summary>
	/// A .NET <see cref="System.IO.Stream"/> seen as a Windows Runtime stream (input, output and random access).
	/// A view made by <see cref="GetInputStreamAt"/>/<see cref="GetOutputStreamAt"/> shares the stream and does not close it.
	/// </summary>
	internal sealed class NetStreamAdapter : IRandomAccessStreamWithContentType, INetStreamBacked
	{
		private readonly bool _ownsStream;
		private readonly Func<Stream> _reopen;
		private Stream _stream;

		public NetStreamAdapter(Stream stream, string contentType = null, bool ownsStream = true, Func<Stream> reopen = null)
		{
			_stream = stream ?? throw new ArgumentNullException(nameof(stream));
			_ownsStream = ownsStream;
			_reopen = reopen;
			ContentType = contentType ?? string.Empty;
		}

		public Stream Stream => _stream ?? throw new ObjectDisposedException(nameof(IRandomAccessStream));

		public string ContentType { get; }

		public ulong Position => (ulong)Stream.Position;

		public ulong Size
		{
			get => (ulong)Stream.Length;
			set => Stream.SetLength((long)value);
		}

		public void Seek(ulong position) => Stream.Position = (long)position;

		public IInputStream GetInputStreamAt(ulong position)
		{
			Seek(position);
			return new NetStreamAdapter(Stream, ContentType, ownsStream: false);
		}

		public IRandomAccessStream CloneStream()
		{
			if (_reopen != null)
			{
				var copy = _reopen();
				copy.Position = Stream.Position;
				return new NetStreamAdapter(copy, ContentType, true, _reopen);
			}
			if (Stream is MemoryStream memory)
			{
				var position = memory.Position;
				var copy = new MemoryStream(memory.ToArray());
				copy.Position = position;
				return new NetStreamAdapter(copy, ContentType);
			}
			// The Windows Runtime's own file and memory streams support CloneStream, but here any
			// stream that is neither reopenable nor a MemoryStream throws.
			throw new NotSupportedException("This stream cannot be cloned.");
		}

		public IAsyncOperationWithProgress<uint, uint> WriteAsync(IBuffer buffer)
		{
			if (buffer == null) throw new ArgumentNullException(nameof(buffer));
			var stream = Stream;
			return AsyncInfo.Run<uint, uint>(async (ct, progress) =>
			{
				var bytes = WindowsRuntimeBufferExtensions.ToArray(buffer);
				await stream.WriteAsync(bytes, 0, bytes.Length, ct).ConfigureAwait(false);
				progress.Report((uint)bytes.Length);
				return (uint)bytes.Length;
			});
		}

		public IAsyncOperation<bool> FlushAsync()
		{
			var stream = Stream;
			return AsyncInfo.Run(async ct =>
			{
				await stream.FlushAsync(ct).ConfigureAwait(false);
				return true;
			});
		}

		public void Dispose()
		{
			var stream = Interlocked.Exchange(ref _stream, null);
			if (stream != null && _ownsStream) stream.Dispose();
		}
	}
}
