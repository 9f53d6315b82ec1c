/*
 * Stores byte streams under string keys in the app's local storage, inside a root folder named by
 * the prefix, with one subfolder per hashed key. Each entry is a data file named by a GUID and an
 * info file named by the same GUID plus ".info2", holding the key, creation time, time to live and
 * metadata. Lookups turn the key into a folder path with DirectoryHash, load that folder's info
 * files and match the key. Writes save data before the info file. A scavenging pass on the cleanup
 * scheduler deletes expired or matching entries and drops the cached listing for their folder.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Windows.Storage;
using velneNex.Umbrella;
using velneNex.Umbrella.Collections;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Services.Diagnostics;

namespace velneNex.Umbrella.Web.Cache
{
	public class HashedIsoStoreCache
	{
		private static readonly ILog _log = LogManager.GetLogger("HashedIsoStoreCache");
		/// <summary>
		/// Number of attempts passed to each FuncExtensions.Retry call in this class.
		/// </summary>
		private const int CacheFileAccessTries = 3;

		/// <summary>
		/// InnerGetCacheEntry treats a file as an entry when its path ends with this extension,
		/// compared case-insensitively.
		/// </summary>
		private const string MetadataExtension = ".info2";
		/// <summary>
		/// In-memory form of one info file; UniqueId names both the info file and the data file in
		/// the key's hash folder.
		/// </summary>
		public class CacheFile
		{
			private HashedIsoStoreCache _service;
			private IStorageFolder _folder;

			public CacheFile(HashedIsoStoreCache service, IStorageFolder folder)
			{
				_service = service;
				_folder = folder;
			}

			/// <summary>
			/// Exceptions are logged and swallowed, so the object comes back filled only as far as
			/// reading got. A zero-length file returns before UniqueId is set, which leaves it at
			/// Guid.Empty so InnerGetCacheEntry drops it.
			/// </summary>
			public async Task<CacheFile> Load(StorageFile infoFileName, CancellationToken ct = default(CancellationToken))
			{
				return await FuncExtensions.Retry<CacheFile>(async ct2 =>
				{
					try
					{
						using (var file = await infoFileName.OpenAsync(FileAccessMode.Read).AsTask(ct2))
						{
							var stream = file.AsStreamForRead();
							if (file.Size == 0)
							{
								_log.DebugFormat("WARNING: File " + infoFileName + " length is zero.");
								return this;
							}
							using (var reader = new BinaryReader(stream))
							{
								var version = reader.ReadInt16();
								switch (version)
								{
									case 1:
										ReadVersion1(reader);
										break;
									case 2:
										ReadVersion2(reader);
										break;
									default:
										_log.WarnFormat("CacheFile Version {0} is not supported", version);
										break;
								}

								// The GUID is the part of the file name before the first
								// underscore, or the whole base name if there is none; a name that
								// is not a GUID throws here and is caught below.
								UniqueId = new Guid(Path.GetFileNameWithoutExtension(infoFileName.Path).Split('_')[0]);
							}
						}
					}
					catch (Exception e)
					{
						_log.DebugFormat(e);
					}
					return this;

				}, ct, CacheFileAccessTries);
			}

			/// <summary>
			/// Version 1 layout: key, creation time as UTC ticks and TTL as ticks, with no
			/// metadata.
			/// </summary>
			private void ReadVersion1(BinaryReader reader)
			{
				CacheKey = reader.ReadString();

				CreationTime = new DateTime(reader.ReadInt64(), DateTimeKind.Utc);
				TimeToLive = new TimeSpan(reader.ReadInt64());
				Metadata = new CacheMetadata[] { };
			}

			/// <summary>
			/// Version 2 adds an Int32 count followed by that many key and value strings, in the
			/// same order Save writes them. ToArray forces the reads to happen here, while the
			/// reader is still open.
			/// </summary>
			private void ReadVersion2(BinaryReader reader)
			{
				CacheKey = reader.ReadString();
				CreationTime = new DateTime(reader.ReadInt64(), DateTimeKind.Utc);
				TimeToLive = new TimeSpan(reader.ReadInt64());

				var cnt = reader.ReadInt32();
				Metadata = Enumerable.Range(1, cnt).Select(_ => new CacheMetadata(reader.ReadString(), reader.ReadString())).ToArray();
			}

			/// <summary>
			/// Errors are only logged, so callers cannot see a failed save. WriteStream awaits it,
			/// so the info file is written before WriteStream returns.
			/// </summary>
			public async Task Save(CancellationToken ct = default(CancellationToken))
			{
				var fileName = UniqueId.ToString() + MetadataExtension;
				await FuncExtensions.Retry(async ct2 =>
				{
					try
					{
						await _service.DirectoryHash(CacheKey, ct2);
						var file = await _folder.CreateFileAsync(fileName,
							CreationCollisionOption.OpenIfExists).AsTask(ct2);
							using (var transaction = await file.OpenTransactedWriteAsync().AsTask(ct2))
							{
								using (var writer = new BinaryWriter(transaction.Stream.AsStreamForWrite(), Encoding.UTF8))
								{
									// Always writes the version 2 layout, so a version 1 file
									// becomes version 2 on its next save.
									writer.Write((short) 2);
									writer.Write(CacheKey);
									writer.Write(CreationTime.Ticks);
									writer.Write(TimeToLive.Ticks);
									writer.Write(Metadata.Safe().Count());
									foreach (var pair in Metadata.Safe())
									{
										writer.Write(pair.Key);
										writer.Write(pair.Value);
									}
								}

								// The transacted write leaves the existing file untouched until
								// this commit, so a reader sees either the old or the new info
								// file.
								await transaction.CommitAsync().AsTask(ct2);
							}
					}
					catch (Exception e)
					{
						_log.DebugFormat(e);
					}
				}, ct, CacheFileAccessTries);
			}

			/// <summary>
			/// Gives the full path of the info file in the key's hash folder; Remove and
			/// ScavengeEntries open it by path to delete it.
			/// </summary>
			public async Task<string> GetInfoFileName(CancellationToken ct)
			{
				var plain = await _service.DirectoryHash(CacheKey, ct);
				return Path.Combine(plain, UniqueId.ToString() + MetadataExtension);
			}

			public Guid UniqueId { get; set; }

			public string CacheKey { get; set; }

			public DateTime CreationTime { get; set; }

			public TimeSpan TimeToLive { get; set; }

			public CacheMetadata[] Metadata { get; set; }
		}

		private IScheduler _writeScheduler;
		private IScheduler _readScheduler;
		private IScheduler _cleanupScheduler;
		private readonly string CacheDirectoryPrefix;
		/// <summary>
		/// When scavengingEnabled is true, one scavenging pass runs 20 seconds after construction
		/// on the cleanup scheduler, and its failure is only logged.
		/// </summary>
		public HashedIsoStoreCache(IScheduler readScheduler, IScheduler writeScheduler, IScheduler cleanupScheduler, string cacheDirectoryPrefix = "Cache", bool scavengingEnabled = true)
		{
			_writeScheduler = writeScheduler;
			_readScheduler = readScheduler;
			_cleanupScheduler = cleanupScheduler;
			CacheDirectoryPrefix = cacheDirectoryPrefix;

			if (scavengingEnabled)
			{
				cleanupScheduler.Schedule(TimeSpan.FromSeconds(20), () =>
				{
					ScavengeEntries().Subscribe(_ => this.Log().Info("Scavenging done."), e => this.Log().Error("Scavenging failed", e));
				});
			}
		}

		/// <summary>
		/// Info file listings, keyed by the full path of a hash folder.
		/// </summary>
		SynchronizedDictionary<string, CacheFile[]> _fileLists = new SynchronizedDictionary<string, CacheFile[]>();
		/// <summary>
		/// Hash folder path mapped to its StorageFolder; EnsureFolder fills it and WriteStream and
		/// InnerGetCacheEntry index into it.
		/// </summary>
		SynchronizedDictionary<string, StorageFolder> _folderCache = new SynchronizedDictionary<string, StorageFolder>();
		/// <summary>
		/// Per instance, so each instance resolves the root for its own prefix.
		/// </summary>
		private StorageFolder _cacheDirectory;
		
		/// <summary>
		/// Finds or creates the prefix folder under LocalFolder, trying up to three times with half
		/// a second between tries. A success breaks out before the delay. If every try fails, the
		/// result stays null and the lookup is tried again on the next call.
		/// </summary>
		private async Task<StorageFolder> GetCacheRoot(CancellationToken ct)
		{
			if (_cacheDirectory == null)
			{
				for (int i = 0; i < 3; ++i)
				{
					try
					{
						var dirs = await ApplicationData.Current.LocalFolder.GetFoldersAsync().AsTask(ct);
						_cacheDirectory = dirs.FirstOrDefault(f => f.Name == CacheDirectoryPrefix);
						if (_cacheDirectory == null)
						{
							_cacheDirectory =
								await
									ApplicationData.Current.LocalFolder.CreateFolderAsync(CacheDirectoryPrefix)
										.AsTask(ct);
						}
						break;
					}
					catch (Exception e)
					{
						_log.DebugFormat(e);
					}
					await Task.Delay(TimeSpan.FromSeconds(0.5), ct);
				}
				_log.DebugFormat("Using cache directory {0}", _cacheDirectory == null ? "NULL" : _cacheDirectory.Path);
			}
			
			return _cacheDirectory;
		}
		
		/// <summary>
		/// Deletes the files in every hash folder but keeps the folders, so the entries in
		/// _folderCache still point at existing folders.
		/// </summary>
		public async Task ClearCache(CancellationToken ct = default(CancellationToken))
		{
			_fileLists.Clear();
			var cacheDir = await GetCacheRoot(ct);
			var folders = await cacheDir.GetFoldersAsync().AsTask(ct);
			foreach (var folder in folders)
			{
				var files = await folder.GetFilesAsync().AsTask(ct);
				foreach (var file in files)
				{
					await file.DeleteAsync().AsTask(ct);
				}
			}
		}

		private async Task<StorageFolder> GetStore()
		{
			return await ApplicationData.Current.LocalFolder.GetFolderAsync(CacheDirectoryPrefix);
		}

		/// <summary>
		/// Deletes the info file first, then the data file. Errors are logged, not thrown, so a
		/// missing key or failed delete is silent to the caller.
		/// </summary>
		public async Task Remove(string key, CancellationToken ct = default(CancellationToken))
		{
			try
			{
				if(this.Log().IsDebugEnabled) this.Log().DebugFormat("Removing [{0}] from the cache", key);
				var plain = await DirectoryHash(key, ct);
				var file = await GetCacheEntry(key, plain, ct);
				if (file != null)
				{
					var infoFileName = await file.GetInfoFileName(ct);
					var plainFile = await StorageFile.GetFileFromPathAsync(infoFileName).AsTask(ct);
					await plainFile.DeleteAsync().AsTask(ct);
				}

				if (plain != null && file != null)
				{
					// The data file has the bare GUID as its name, with no extension.
					var cacheFile = await StorageFile.GetFileFromPathAsync(Path.Combine(plain, file.UniqueId.ToString())).AsTask(ct);
					await cacheFile.DeleteAsync().AsTask(ct);
				}
			}
			catch (Exception e)
			{
				_log.Error("Failed to remove [{0}] from the cache.".InvariantCultureFormat(key), e);
			}
		}

		/// <summary>
		/// Runs a scavenging pass that deletes the entries matching the predicate as well as the
		/// expired ones.
		/// </summary>
		public IAsyncValue<Unit> Remove(Func<CacheItem<Unit>, bool> predicate)
		{
			return ScavengeEntries(predicate);
		}

		/// <summary>
		/// Returns null when no entry matches the key. Exceptions are rethrown so Retry can try
		/// again.
		/// </summary>
		public async Task<CacheItem<Stream>> GetStream(string key, CancellationToken ct = default(CancellationToken))
		{
			using (Performance.Measure("HashedIsoStoreCache.GetStream"))
			{
				return await FuncExtensions.Retry<CacheItem<Stream>>(async ct2 =>
				{
					try
					{
						var plain = await DirectoryHash(key, ct2);
						var file = await GetCacheEntry(key, plain, ct2);
						if (file != null)
						{
							var storageFile = await StorageFile.GetFileFromPathAsync(Path.Combine(plain, file.UniqueId.ToString()));
							using (var stream = await storageFile.OpenAsync(FileAccessMode.Read).AsTask(ct2))
							{
								// The whole data file is read into memory and returned as a
								// MemoryStream, so no file handle stays open after this returns.
								var data = new byte[(int) stream.Size];
								var readStream = stream.AsStreamForRead();
								var read = 0;
								while (read < data.Length)
								{
									var n = await readStream.ReadAsync(data, read, data.Length - read, ct2);
									// A read of zero bytes ends the loop early; any bytes not read
									// stay zero.
									if (n == 0) break;
									read += n;
								}

								var cacheItem = new CacheItem<Stream>(key, file.CreationTime, new MemoryStream(data),
									file.Metadata);
								return cacheItem;
							}
						}
						return null;
					}
					catch (Exception e)
					{
						_log.DebugFormat(e);
						throw;
					}
				}, ct, CacheFileAccessTries);
			}
		}

		/// <summary>
		/// Several keys can share a hash folder, so the entry is picked by comparing the stored key
		/// with == on strings, which is exact and case-sensitive.
		/// </summary>
		private async Task<CacheFile> GetCacheEntry(string key, string directory, CancellationToken ct)
		{
			var cacheFiles = _fileLists.GetValueOrDefault(directory);
			if (cacheFiles == null)
			{
				cacheFiles = await InnerGetCacheEntry(directory, ct);
			}
			return cacheFiles.FirstOrDefault(f => f.CacheKey == key);
		}

		/// <summary>
		/// EnsureFolder runs first so the folder is in _folderCache. Info files are loaded on the
		/// read scheduler and merged with a concurrency argument of 2, and entries whose UniqueId
		/// is Guid.Empty are dropped.
		/// </summary>
		private async Task<CacheFile[]> InnerGetCacheEntry(string directory, CancellationToken ct)
		{
			using (Performance.Measure("HashedIsoStoreCache.InnerGetCacheEntry"))
			{
				await EnsureFolder(directory);
				var folder = _folderCache[directory];

				var files = await folder.GetFilesAsync();
				var infoFiles =
					await
						(from file in files
							where file.Path.EndsWith(MetadataExtension, StringComparison.OrdinalIgnoreCase)
							select file)
							.Select(f => new {file = f, load = new CacheFile(this, folder).Load(f)})
							.Select(f => AsyncValue.FromTask(ct2 => f.load, _readScheduler, _readScheduler))
							.Merge(2, _readScheduler)
							.Where(cf => cf.UniqueId != Guid.Empty)
							.ToArray();
				return infoFiles;
			}
		}

		/// <summary>
		/// Creates a new entry with a fresh GUID when the key is not found. Otherwise it reuses the
		/// entry's GUID and overwrites its data. The whole sequence runs up to CacheFileAccessTries
		/// times.
		/// </summary>
		public async Task WriteStream(string key, Stream stream, TimeSpan timeToLive, CacheMetadata[] metadata = null,
			CancellationToken ct = default(CancellationToken))
		{
			using (Performance.Measure("HashedIsoStoreCache.WriteStream"))
			{
				// A retry copies again from where the first try started.
				var start = stream.CanSeek ? stream.Position : 0;
				await FuncExtensions.Retry(async ct2 =>
				{
					var plain = await DirectoryHash(key, ct2);

					var file = await GetCacheEntry(key, plain, ct2);
					if (file == null)
					{
						// This relies on the folder already being in _folderCache, which
						// InnerGetCacheEntry ensures when GetCacheEntry loads the folder.
						file = new CacheFile(this, _folderCache[plain]);
						file.UniqueId = Guid.NewGuid();
						file.CacheKey = key;
						file.CreationTime = DateTime.UtcNow;
						file.TimeToLive = timeToLive;
						file.Metadata = metadata;

						// we have to refresh the entire folder now 
						_fileLists.Remove(plain);
					}
					else
					{
						// For an existing entry only the creation time and TTL are refreshed; the
						// metadata argument is not applied.
						file.CreationTime = DateTime.UtcNow;
						file.TimeToLive = timeToLive;
					}

					await EnsureFolder(plain);

					try
					{
						var folder = _folderCache[plain];
						using (var data =
							await
								(await folder.CreateFileAsync(file.UniqueId.ToString(), CreationCollisionOption.OpenIfExists).AsTask(ct2))
									.OpenTransactedWriteAsync().AsTask(ct2))
						{
							// The entry is replaced on commit, so a read meanwhile gets the previous data.
							data.Stream.Size = 0;
							using (var target = data.Stream.AsStreamForWrite())
							{
								if (stream.CanSeek) stream.Position = start;
								// A stream that cannot seek is copied from its current position,
								// so a retry copies only what the earlier try left unread.
								stream.CopyTo(target);
							}

							await data.CommitAsync().AsTask(ct2);
						}
					}
					catch (Exception e)
					{
						_log.DebugFormat(e);
						throw;
					}

					// The info file is saved only after the data write succeeded.
					await file.Save();
				}, ct, CacheFileAccessTries);
			}
		}

		/// <summary>
		/// Deletes only expired entries, because the predicate never matches.
		/// </summary>
		public IAsyncValue<Unit> ScavengeEntries()
		{
			return ScavengeEntries(_ => false);
		}

		private IAsyncValue<Unit> ScavengeEntries(Func<CacheItem<Unit>, bool> predicate)
		{
			return AsyncValue.FromTask(async ct =>
			{
				var root = await GetCacheRoot(ct);
				var folders = await root.GetFoldersAsync().AsTask(ct);
				// Hash folders are visited in a shuffled order.
				foreach (var folder in folders.OrderBy(_ => Guid.NewGuid()))
				{
					var cacheFiles = await InnerGetCacheEntry(folder.Path, ct);
					foreach (var file in cacheFiles)
					{
						var item = new CacheItem<Unit>(file.CacheKey, file.CreationTime, Unit.Default, file.Metadata);
						// An entry is removed if the predicate matches or if CreationTime plus
						// TimeToLive is earlier than the scheduler's UTC now. For example, an
						// entry created at 10:00 with a one-hour TTL expires at 11:00. The info
						// file and its data file are deleted here.
						if (predicate(item) || ((file.CreationTime + file.TimeToLive) < _cleanupScheduler.Now.ToUniversalTime()))
						{
							var infoFileName = await file.GetInfoFileName(ct);

							if (this.Log().IsDebugEnabled) this.Log().DebugFormat("Deleting [{0}] from the cache", infoFileName);

							var toDeleteFile = await StorageFile.GetFileFromPathAsync(infoFileName).AsTask(ct);
							await toDeleteFile.DeleteAsync(StorageDeleteOption.PermanentDelete).AsTask(ct);

							try
							{
								// A data file that is already gone is ignored, because the info
								// file was deleted first.
								var dataFile = await folder.GetFileAsync(file.UniqueId.ToString()).AsTask(ct);
								await dataFile.DeleteAsync(StorageDeleteOption.PermanentDelete).AsTask(ct);
							}
							catch (FileNotFoundException)
							{
							}

							// The hashed key gives this folder's path, so the folder's listing is
							// dropped and reloaded on its next lookup.
							var key = await DirectoryHash(file.CacheKey, ct);
							_fileLists.Remove(key);
						}
					}
				}
			}, _cleanupScheduler, _cleanupScheduler);
		}

		/// <summary>
		/// The root path must be known before hashing, so this also resolves the cache root on the
		/// first call.
		/// </summary>
		private async Task<string> DirectoryHash(string uniqueName, CancellationToken ct)
		{
			var root = await GetCacheRoot(ct);
			return Path.Combine(root.Path, GetHashCode(uniqueName));
		}

		/// <summary>
		/// Walks from folderName up to the root, opening or creating each level. This relies on
		/// _cacheDirectory having been set by GetCacheRoot, because the walk stops when it reaches
		/// that path. For a hash folder directly under the root, one pass creates or opens it and
		/// caches it.
		/// </summary>
		private async Task EnsureFolder(string folderName)
		{
			if (!_folderCache.ContainsKey(folderName))
			{
				var toCreate = folderName;
				while (toCreate != _cacheDirectory.Path)
				{
					var parent = await StorageFolder.GetFolderFromPathAsync(Path.GetDirectoryName(toCreate));
					var folder = await parent.CreateFolderAsync(Path.GetFileName(toCreate), CreationCollisionOption.OpenIfExists);
					_folderCache[folderName] = folder;
					toCreate = Path.GetDirectoryName(toCreate);
				}
			}
		}

		/// <summary>
		/// Adds each UTF-16 code unit to the hash and multiplies by 811, wrapping modulo 2^64, so
		/// the result depends on case and order. For "ab" the hash is ((s + 97) * 811 + 98) * 811,
		/// where s is the starting value. "X8" prints at least eight hex digits and at most
		/// sixteen.
		/// </summary>
		private static string GetHashCode(string key)
		{
			ulong hash = 3074457345618258791;
			for (var i = 0; i < key.Length; i++)
			{
				hash += key[i];
				hash *= 811;
			}
			return hash.ToString("X8", CultureInfo.InvariantCulture);
		}
	}
}
