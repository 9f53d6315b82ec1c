using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Patterns.Serialization;
using velneNex.Umbrella.Threading;
using Windows.Storage;
using Windows.Storage.Streams;

namespace velneNex.Umbrella.Patterns.Persistence
{
	public class StorageDataPersister<T> : IDataPersister<T>
		where T : class
	{
		private const int BufferSize = 4096;

		private readonly ISerializer _serializer;
		private readonly string _fileName;
		private readonly Func<CancellationToken, Task<StorageFolder>> _localFolder;
		/// <summary>
		/// Every operation takes this lock for its whole duration, including each retry, so reads
		/// and writes on the file never overlap within this instance.
		/// </summary>
		private readonly AsyncLock _lock = new AsyncLock();
		private readonly int _numberOfRetries;
		private readonly bool _serializerIsClosingStream;
		/// <summary>
		/// When set, an update fails (and is retried with the new content) if the file changed
		/// between the moment it was read and the moment the new content is written, for instance
		/// by another persister of the same file; otherwise the last writer wins.
		/// </summary>
		private readonly bool _failOnUnexpectedConcurrentUpdate;

		public StorageDataPersister(
			ISerializer serializer,
			string resourceName,
			Func<CancellationToken, Task<StorageFolder>> rootFolder = null,
			int maxCount = 3,
			bool serializerIsClosingStream = true,
			bool failOnUnexpectedConcurrentUpdate = false
			)
		{
			_serializer = serializer.Validation()
				.NotNull("serializer");
			_fileName = resourceName;
			_numberOfRetries = maxCount;
			_serializerIsClosingStream = serializerIsClosingStream;
			_failOnUnexpectedConcurrentUpdate = failOnUnexpectedConcurrentUpdate;

			// With no folder supplied, the app's local folder is used and the token is ignored.
			_localFolder = rootFolder ?? (async c => ApplicationData.Current.LocalFolder);
		}

		public async Task Save(CancellationToken ct, T data)
		{
			await WithLockAndRetry(
				async ct2 =>
				{
					var localFolder = await _localFolder(ct2);
					var file = await localFolder
						.CreateFileAsync(_fileName, CreationCollisionOption.ReplaceExisting)
						.AsTask(ct2);

					// The transacted write replaces the file content only on commit, so a failure
					// before the commit does not leave a partly written file.
					using (var transaction = await file.OpenTransactedWriteAsync())
					{
						var stream = _serializer.Serialize(data);
						var outStream = transaction.Stream.AsStreamForWrite();
						await stream.CopyToAsync(outStream, BufferSize, ct2);
						await outStream.FlushAsync(ct2);
						await transaction.CommitAsync().AsTask(ct2);
					}
				},
				ct);
		}

		public async Task<T> Load(CancellationToken ct)
		{
			return await WithLockAndRetryWithResult(
				async ct2 =>
				{
					// A missing file loads as null and is not created.
					var file = await GetFile(ct2);
					if (file == null)
					{
						return default(T);
					}

					using (var inputStream = await file.OpenSequentialReadAsync().AsTask(ct2))
					{
						var stream = inputStream.AsStreamForRead();
						// An empty file loads as null instead of being passed to the serializer.
						return stream.Length != 0
							? _serializer.Deserialize<T>(stream)
							: default(T);
					}
				},
				ct);
		}

		public async Task Remove(CancellationToken ct)
		{
			await WithLockAndRetry(
				async ct2 =>
				{
					var file = await GetFile(ct2);
					// Removing a missing file does nothing, so Remove may be called repeatedly.
					if (file != null)
					{
						await file.DeleteAsync(StorageDeleteOption.PermanentDelete).AsTask(ct2);
					}
				},
				ct);
		}

		/// <summary>
		/// Retrieves the data and stores the item only if updated by the <paramref name="updater"/>
		/// delegate.
		/// </summary>
		/// <remarks>
		/// This method leverage concurrency conflicts between writer if another writer tries to change the data
		/// while the updater is working. On such case, the updater will be re-invoked with the new state of the stored data.
		/// </remarks>
		public async Task<T> Update(CancellationToken ct, DataPersisterUpdaterWithContext<T> updater)
		{
			return await WithLockAndRetryWithResult(
				async ct2 =>
				{
					var localTarget = await _localFolder(ct2);
					// OpenIfExists creates an empty file when none exists, so the updater always
					// runs, even the first time.
					var file = await localTarget
						.CreateFileAsync(_fileName, CreationCollisionOption.OpenIfExists)
						.AsTask(ct2);
					this.Log().DebugFormat("Opening file {0} in a transaction context.", file.Name);

					var readState = await GetFileState(file, ct2);
					using (var writeTransaction = await file.OpenTransactedWriteAsync())
					{
						var inStream = writeTransaction.Stream.AsStreamForRead();

						// When the serializer closes the stream it reads, the file content is
						// first copied into memory so the transacted stream stays open for the
						// later write and commit.
						if (_serializerIsClosingStream)
						{
							var readStream = new MemoryStream();
							await inStream
								.CopyToAsync(readStream, BufferSize, ct);
							readStream.Position = 0;
							inStream = readStream;
						}

						// An empty or newly created file gives the updater a null entity.
						var entity =
							inStream.Length != 0
							? _serializer
								.Deserialize<T>(inStream)
							: default (T);

						var context = new DataPersisterTransactionContext();
						var newEntity = updater(entity, context);
						// If the updater does not commit, nothing is written and the transaction
						// is disposed without committing, so the file keeps its previous content.
						if (!context.IsCommitted)
						{
							this.Log().DebugFormat("Transaction context for file {0} not committed, returning original entity.", file.Name);
							return entity;
						}

						await EnsureUnchanged(file, readState, ct2);

						// Rewind the transacted stream so the new content overwrites from the
						// start; reading the current state left the position at the old end.
						writeTransaction.Stream.Seek(0);
						using (var newStream = _serializer.Serialize(newEntity))
						{
							var outStream = writeTransaction.Stream.AsStreamForWrite();
							await newStream.CopyToAsync(outStream, BufferSize, ct2);
							await outStream.FlushAsync(ct2);
							// Truncate to the new length, so that when the new content is shorter
							// than the old, no tail of the previous data survives. For example, a
							// 120-byte old file and an 80-byte new one would otherwise keep 40
							// stale bytes.
							outStream.SetLength(newStream.Length);
						}

						this.Log().DebugFormat("Transaction context for file {0} committed.  Completing transaction on disk.", file.Name);
						await writeTransaction.CommitAsync().AsTask(ct2);
						return newEntity;
					}
				},
				ct);
		}

		/// <summary>
		/// Retrieves the data and stores the item only if updated by the <paramref name="asyncUpdater"/>
		/// delegate.
		/// </summary>
		/// <remarks>
		/// This method leverage concurrency conflicts between writer if another writer tries to change the data
		/// while the updater is working. On such case, the updater will be re-invoked with the new state of the stored data.
		/// </remarks>
		public async Task<T> Update(CancellationToken ct, DataPersisterAsyncUpdaterWithContext<T> asyncUpdater)
		{
			return await WithLockAndRetryWithResult(
				async ct2 =>
				{
					var localTarget = await _localFolder(ct2);
					var file = await localTarget
						.CreateFileAsync(_fileName, CreationCollisionOption.OpenIfExists)
						.AsTask(ct2);

					var readState = await GetFileState(file, ct2);
					using (var writeTransaction = await file.OpenTransactedWriteAsync())
					{
						var inStream = writeTransaction.Stream.AsStreamForRead();

						if (_serializerIsClosingStream)
						{
							var readStream = new MemoryStream();
							await inStream
								.CopyToAsync(readStream, BufferSize, ct);
							readStream.Position = 0;
							inStream = readStream;
						}

						var entity =
							inStream.Length != 0
							? _serializer
								.Deserialize<T>(inStream)
							: default (T);

						var context = new DataPersisterTransactionContext();
						// The updater runs while the lock is held, so it must not call back into
						// this persister or it waits on the lock.
						var newEntity = await asyncUpdater(ct, entity, context);

						if (!context.IsCommitted)
						{
							return entity;
						}

						await EnsureUnchanged(file, readState, ct2);

						writeTransaction.Stream.Seek(0);
						using (var newStream = _serializer.Serialize(newEntity))
						{
							var outStream = writeTransaction.Stream.AsStreamForWrite();
							await newStream.CopyToAsync(outStream, BufferSize, ct2);
							await outStream.FlushAsync(ct2);
							outStream.SetLength(newStream.Length);
						}

						await writeTransaction.CommitAsync().AsTask(ct2);
						return newEntity;
					}
				},
				ct);
		}

		private async Task WithLockAndRetry(
			Func<CancellationToken, Task> action,
			CancellationToken ct
			)
		{
			var tries = 1;

			// ReSharper disable once LoopVariableIsNeverChangedInsideLoop
			while (ct.IsCancellationRequested == false)
			{
				try
				{
					using (await _lock.LockAsync(ct))
					{
						await action(ct);
						return;
					}
				}
				catch
				{
					// With the default of 3, the action runs up to 3 times; the third failure is
					// rethrown. Failures are not logged here, unlike the version returning a
					// result.
					if (++tries > _numberOfRetries)
					{
						throw;
					}
				}
				// Yield before the next try so a retry does not run synchronously on the failing
				// continuation.
				await Task.Yield();
			}
			ct.ThrowIfCancellationRequested();
		}

		private async Task<TResult> WithLockAndRetryWithResult<TResult>(
			Func<CancellationToken, Task<TResult>> action,
			CancellationToken ct
			)
		{
			var tries = 1;
			// ReSharper disable once LoopVariableIsNeverChangedInsideLoop
			while (ct.IsCancellationRequested == false)
			{
				try
				{
					using (await _lock.LockAsync(ct))
					{
						return await action(ct);
					}
				}
				catch (Exception ex)
				{
					// Tries start at 1, so with 3 retries the failures on tries 1 and 2 are logged
					// as warnings and the failure on try 3 is logged as an error and rethrown.
					if (tries >= _numberOfRetries)
					{
						var lastMessage = StringExtensions.InvariantCultureFormat("Error on last try executing storage operation on file {0} after {1} tries, aborting.", _fileName, tries);
						this.Log().Error(lastMessage, ex);
						throw;
					}

					var message = StringExtensions.InvariantCultureFormat("Error on storage operation try #{0} of {1} on file {2}", tries, _numberOfRetries, _fileName);
					this.Log().Warn(message, ex);

					tries++;
				}
			}
			// Reached only when the token is cancelled before a successful try, so the throw
			// always happens and the default return is never reached.
			ct.ThrowIfCancellationRequested();
			return default(TResult);
		}

		/// <summary>
		/// Size and modification date of the file, when concurrent updates are watched.
		/// </summary>
		private async Task<(ulong Size, DateTimeOffset Modified)?> GetFileState(IStorageFile file, CancellationToken ct)
		{
			if (!_failOnUnexpectedConcurrentUpdate)
			{
				return null;
			}

			var properties = await file.GetBasicPropertiesAsync().AsTask(ct);
			return (properties.Size, properties.DateModified);
		}

		/// <summary>
		/// Throws if the file is no longer as it was read; the retry loop then runs the update
		/// again on the new content.
		/// </summary>
		private async Task EnsureUnchanged(IStorageFile file, (ulong Size, DateTimeOffset Modified)? readState, CancellationToken ct)
		{
			if (readState == null)
			{
				return;
			}

			var currentState = await GetFileState(file, ct);
			if (!Equals(currentState, readState))
			{
				throw new InvalidOperationException(StringExtensions.InvariantCultureFormat("File {0} was changed by another writer during the update.", _fileName));
			}
		}

		private async Task<IStorageFile> GetFile(CancellationToken ct)
		{
			var localFolder = await _localFolder(ct);
			return await localFolder.TryGetFileAsync(ct, _fileName);
		}
	}
}
