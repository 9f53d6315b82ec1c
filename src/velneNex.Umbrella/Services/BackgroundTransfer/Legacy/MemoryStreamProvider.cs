using System;
using System.IO;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Services.BackgroundTransfer.Legacy
{
	/// <summary>
	/// Content kept in memory (the upload or download content of a legacy transfer item). A
	/// stream opened for writing replaces the content when it is disposed; a stream opened for
	/// reading sees the content as it was when opened.
	/// </summary>
	public class MemoryStreamProvider : IStreamProvider
	{
		private readonly object _gate = new object();
		private byte[] _content = new byte[0];

		public MemoryStreamProvider()
		{
			ContentType = "application/octet-stream";
		}

		public string ContentType { get; set; }

		public Task<Stream> GetStream(CancellationToken ct, StreamMode mode, IScheduler scheduler = null)
		{
			ct.ThrowIfCancellationRequested();

			byte[] content;
			lock (_gate)
			{
				content = _content;
			}

			switch (mode)
			{
				case StreamMode.Read:
					return Task.FromResult<Stream>(new MemoryStream(content, false));
				case StreamMode.Write:
					return Task.FromResult<Stream>(new ContentStream(this, new byte[0]));
				case StreamMode.ReadWrite:
					return Task.FromResult<Stream>(new ContentStream(this, content));
				default:
					throw new ArgumentOutOfRangeException("mode");
			}
		}

		/// <summary>
		/// Empties the content.
		/// </summary>
		public IAsyncValue<Unit> Delete(IScheduler scheduler)
		{
			return AsyncValue.DeferredStart(() => SetContent(new byte[0]), scheduler);
		}

		private void SetContent(byte[] content)
		{
			lock (_gate)
			{
				_content = content;
			}
		}

		/// <summary>
		/// A writable copy of the content that becomes the provider's content when disposed.
		/// </summary>
		private sealed class ContentStream : MemoryStream
		{
			private readonly MemoryStreamProvider _owner;
			private bool _isStored;

			public ContentStream(MemoryStreamProvider owner, byte[] initialContent)
			{
				_owner = owner;
				Write(initialContent, 0, initialContent.Length);
				Position = 0;
			}

			protected override void Dispose(bool disposing)
			{
				if (disposing && !_isStored)
				{
					_isStored = true;
					_owner.SetContent(ToArray());
				}

				base.Dispose(disposing);
			}
		}
	}
}
