// Part of the stand-in for the Windows Runtime.
using System;
using System.IO;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Storage.FileProperties
{
	/// <summary>A thumbnail image, as a stream of its encoded bytes.</summary>
	public sealed class StorageItemThumbnail : IRandomAccessStreamWithContentType, INetStreamBacked, IDisposable
	{
		private readonly NetStreamAdapter _inner;

		/// <summary>
		/// Windows thumbnails also report original width and height; this one carries only bytes
		/// and content type.
		/// </summary>
		internal StorageItemThumbnail(byte[] bytes, string contentType)
		{
			_inner = new NetStreamAdapter(new MemoryStream(bytes, writable: false), contentType);
		}

		Stream INetStreamBacked.Stream => _inner.Stream;

		public string ContentType => _inner.ContentType;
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
