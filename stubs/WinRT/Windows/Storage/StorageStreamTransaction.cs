// Part of the stand-in for the Windows Runtime.
using System;
using System.IO;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Storage
{
	/// <summary>
	/// A write to a file that replaces its content only on <see cref="CommitAsync"/>: the bytes go to a file beside it,
	/// which then takes the target's place; disposing without a commit leaves the target as it was.
	/// </summary>
	public sealed class StorageStreamTransaction : IDisposable
	{
		private readonly string _target;
		private readonly string _scratch;
		private readonly FileStream _stream;
		private bool _committed;

		internal StorageStreamTransaction(string target)
		{
			_target = target;
			_scratch = target + "." + Guid.NewGuid().ToString("N") + ".tmp";
			_stream = new FileStream(_scratch, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.None);
			if (File.Exists(target))
			{
				using (var current = new FileStream(target, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
				{
					current.CopyTo(_stream);
				}
				_stream.Position = 0;
			}
			Stream = new NetStreamAdapter(_stream, StorageIO.ContentTypeOf(target), ownsStream: false);
		}

		/// <summary>The stream to write the new content to; it starts with the current content.</summary>
		public IRandomAccessStream Stream { get; }

		public IAsyncAction CommitAsync()
		{
			return AsyncInfo.Run(ct => StorageIO.Run(() =>
			{
				lock (_stream)
				{
					if (_committed) return;
					// A caller may already have closed the stream through its .NET view, which flushed it.
					if (_stream.CanWrite) _stream.Flush(true);
					_stream.Dispose();
					File.Move(_scratch, _target, overwrite: true);
					_committed = true;
				}
			}));
		}

		public void Dispose()
		{
			lock (_stream)
			{
				_stream.Dispose();
				if (!_committed)
				{
					try
					{
						File.Delete(_scratch);
					}
					catch (IOException)
					{
					}
				}
			}
		}
	}
}
