// Part of the stand-in for the Windows Runtime.
using System;
using System.IO;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Foundation;

namespace Windows.Storage.Streams
{
	/// <summary>
	/// Collects bytes in memory and writes them to an output stream on <see cref="StoreAsync"/>
	/// (one write per store: on a datagram socket, one packet).
	/// </summary>
	public sealed class DataWriter : IDisposable
	{
		private readonly MemoryStream _pending = new MemoryStream();
		private IOutputStream _stream;

		public DataWriter(IOutputStream outputStream)
		{
			_stream = outputStream ?? throw new ArgumentNullException(nameof(outputStream));
		}

		public void WriteBytes(byte[] value)
		{
			if (value == null) throw new ArgumentNullException(nameof(value));
			_pending.Write(value, 0, value.Length);
		}

		public DataWriterStoreOperation StoreAsync()
		{
			var stream = _stream ?? throw new InvalidOperationException("The writer has no stream.");
			var bytes = _pending.ToArray();
			_pending.SetLength(0);
			return new DataWriterStoreOperation(AsyncInfo.Run(async ct =>
			{
				if (bytes.Length == 0) return 0u;
				return await stream.WriteAsync(bytes.AsBuffer()).AsTask(ct).ConfigureAwait(false);
			}));
		}

		public IAsyncOperation<bool> FlushAsync()
		{
			var stream = _stream ?? throw new InvalidOperationException("The writer has no stream.");
			return stream.FlushAsync();
		}

		public void Dispose()
		{
			_stream?.Dispose();
			_stream = null;
			_pending.Dispose();
		}
	}
}
