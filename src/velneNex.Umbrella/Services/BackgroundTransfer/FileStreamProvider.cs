/*
 * Wraps a Windows storage file as a stream provider: it opens read or read-write streams on a
 * scheduler, deletes the file, and carries a content type and a temp-file flag. Every instance
 * gets a fresh Guid Id from the internal constructor, which the public constructors chain to.
 */
using velneNex.Umbrella;
using System;
using System.Reactive.Concurrency;
using Windows.Storage;
using velneNex.Umbrella.Extensions;
using Windows.Storage.Streams;
using System.IO;
using System.Threading.Tasks;
using System.Reactive;
using System.Threading;
using velneNex.Umbrella.Concurrency;

namespace velneNex.Umbrella.Services.BackgroundTransfer
{
	public class FileStreamProvider : IStreamProvider
	{
		/// <summary>
		/// Each instance gets a new random Id here; the other constructors reach it through
		/// chaining.
		/// </summary>
		internal FileStreamProvider()
		{
			Id = Guid.NewGuid();
		}

		/// <summary>
		/// Forwards with the default content type "application/octet-stream".
		/// </summary>
		public FileStreamProvider(IStorageFile file, bool isTempFile = false) : this(file, "application/octet-stream", isTempFile)
		{
		}

		public FileStreamProvider(IStorageFile file, string contentType = "application/octet-stream", bool isTempFile = false) : this()
		{
			File = file;
			ContentType = contentType;
			IsTempFile = isTempFile;
		}

		public IStorageFile File { get; private set; }

		protected internal Guid Id { get; set; }

		public string ContentType { get; protected internal set; }

		public bool IsTempFile { get; protected internal set; }

		/// <summary>
		/// Deletes the file from the backing store.
		/// </summary>
		/// <returns>Returns an async value that completes after the file has been deleted.</returns>
		public virtual IAsyncValue<Unit> Delete(IScheduler scheduler)
		{
			// Deletion runs asynchronously through AsyncValue on the given scheduler.
			return AsyncValue.FromTask(async () => { await File.DeleteAsync(); }, scheduler);
		}

		public virtual Task<Stream> GetStream(CancellationToken ct, StreamMode mode, IScheduler scheduler = null)
		{
		    // Falls back to Schedulers.Default when no scheduler is passed.
		    return (scheduler ?? Schedulers.Default).Run(async c =>
		    {
		        switch (mode)
		        {
		            case StreamMode.Read:
		                return (await File.OpenAsync(FileAccessMode.Read)).AsStream();
                    // FileAccessMode has only Read and ReadWrite, so both ReadWrite and Write open
                    // the file read-write.
                    case StreamMode.ReadWrite:
                    case StreamMode.Write:
                        return (await File.OpenAsync(FileAccessMode.ReadWrite)).AsStream();
                    default:
						// Any other StreamMode value raises ArgumentOutOfRangeException with the
						// mode in its message.
						throw new ArgumentOutOfRangeException(nameof(mode), "Unknown mode {0}".InvariantCultureFormat(mode));
				}
		    }, ct);
		}
	}
}
