// Part of the stand-in for the Windows Runtime.
using System.IO;
using Windows.Foundation;

namespace Windows.Storage.Streams
{
	/// <summary>A random-access stream held in memory.</summary>
	public sealed class InMemoryRandomAccessStream : IRandomAccessStream, INetStreamBacked
	{
		/// <summary>
		/// Unlike the Windows Runtime class, this stub has no ReadAsync; its bytes are read through
		/// the MemoryStream behind it.
		/// </summary>
		private readonly NetStreamAdapter _inner = new NetStreamAdapter(new MemoryStream());

		Stream INetStreamBacked.Stream => _inner.Stream;
		public ulong Position => _inner.Position;
		public ulong Size { get => _inner.Size; set => _inner.Size = value; }

		public IInputStream GetInputStreamAt(ulong position) => _inner.GetInputStreamAt(position);
		public void Seek(ulong position) => _inner.Seek(position);
		public IRandomAccessStream CloneStream() => _inner.CloneStream();

		public IAsyncOperationWithProgress<uint, uint> WriteAsync(IBuffer buffer) => _inner.WriteAsync(buffer);
		public IAsyncOperation<bool> FlushAsync() => _inner.FlushAsync();
		public void Dispose() => _inner.Dispose();
	}
}
