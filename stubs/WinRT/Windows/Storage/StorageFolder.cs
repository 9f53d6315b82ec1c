// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Storage.FileProperties;
using Windows.Storage.Search;

namespace Windows.Storage
{
	/// <summary>A folder on disk, over System.IO. Renaming it changes where this object points.</summary>
	public sealed class StorageFolder : IStorageFolder
	{
		private string _path;

		internal StorageFolder(string path)
		{
			_path = global::System.IO.Path.GetFullPath(path);
		}

		public string Path => _path;

		public string Name => global::System.IO.Path.GetFileName(global::System.IO.Path.TrimEndingDirectorySeparator(_path));

		public string DisplayName => Name;

		public static IAsyncOperation<StorageFolder> GetFolderFromPathAsync(string path)
		{
			if (path == null) throw new ArgumentNullException(nameof(path));
			return AsyncInfo.Run(ct => StorageIO.Run(() =>
			{
				// A relative path is resolved against the working directory here. The platform
				// takes only absolute paths and throws ArgumentException for a relative one.
				if (!Directory.Exists(path)) throw StorageIO.FileMissing(path);
				return new StorageFolder(path);
			}));
		}

		public IAsyncOperation<StorageFile> CreateFileAsync(string desiredName, CreationCollisionOption options)
		{
			var path = StorageIO.Combine(_path, desiredName);
			return AsyncInfo.Run(ct => StorageIO.Run(() =>
			{
				if (Directory.Exists(path))
				{
					if (options != CreationCollisionOption.GenerateUniqueName) throw StorageIO.Exists(path);
				}
				switch (options)
				{
					case CreationCollisionOption.GenerateUniqueName:
						path = StorageIO.UniquePath(path);
						using (new FileStream(path, FileMode.CreateNew)) { }
						break;
					case CreationCollisionOption.ReplaceExisting:
						using (new FileStream(path, FileMode.Create)) { }
						break;
					case CreationCollisionOption.OpenIfExists:
						using (new FileStream(path, FileMode.OpenOrCreate)) { }
						break;
					default:
						if (File.Exists(path)) throw StorageIO.Exists(path);
						using (new FileStream(path, FileMode.CreateNew)) { }
						break;
				}
				return new StorageFile(path);
			}));
		}

		public IAsyncOperation<StorageFolder> CreateFolderAsync(string desiredName) => CreateFolderAsync(desiredName, CreationCollisionOption.FailIfExists);

		public IAsyncOperation<StorageFolder> CreateFolderAsync(string desiredName, CreationCollisionOption options)
		{
			var path = StorageIO.Combine(_path, desiredName);
			return AsyncInfo.Run(ct => StorageIO.Run(() =>
			{
				if (File.Exists(path) && options != CreationCollisionOption.GenerateUniqueName) throw StorageIO.Exists(path);
				switch (options)
				{
					case CreationCollisionOption.GenerateUniqueName:
						path = StorageIO.UniquePath(path);
						break;
					case CreationCollisionOption.ReplaceExisting:
						if (Directory.Exists(path)) Directory.Delete(path, recursive: true);
						break;
					case CreationCollisionOption.OpenIfExists:
						break;
					default:
						if (Directory.Exists(path)) throw StorageIO.Exists(path);
						break;
				}
				Directory.CreateDirectory(path);
				return new StorageFolder(path);
			}));
		}

		// ---- getting ----

		public IAsyncOperation<StorageFile> GetFileAsync(string name)
		{
			var path = StorageIO.Combine(_path, name);
			return AsyncInfo.Run(ct => StorageIO.Run(() =>
			{
				if (!File.Exists(path)) throw StorageIO.FileMissing(path);
				return new StorageFile(path);
			}));
		}

		public IAsyncOperation<StorageFolder> GetFolderAsync(string name)
		{
			var path = StorageIO.Combine(_path, name);
			return AsyncInfo.Run(ct => StorageIO.Run(() =>
			{
				if (!Directory.Exists(path)) throw StorageIO.FileMissing(path);
				return new StorageFolder(path);
			}));
		}

		public IAsyncOperation<IReadOnlyList<StorageFile>> GetFilesAsync() => GetFilesAsync(CommonFileQuery.DefaultQuery);

		/// <summary>The files at the top of this folder; <see cref="CommonFileQuery.OrderByName"/> sorts them by name.</summary>
		public IAsyncOperation<IReadOnlyList<StorageFile>> GetFilesAsync(CommonFileQuery query)
		{
			var path = _path;
			return AsyncInfo.Run(ct => StorageIO.Run<IReadOnlyList<StorageFile>>(() =>
			{
				if (!Directory.Exists(path)) throw StorageIO.FileMissing(path);
				IEnumerable<string> files = Directory.GetFiles(path);
				files = query == CommonFileQuery.OrderByName
					? files.OrderBy(global::System.IO.Path.GetFileName, StringComparer.CurrentCultureIgnoreCase)
					: files.OrderBy(f => f, StringComparer.Ordinal);
				return files.Select(f => new StorageFile(f)).ToList();
			}));
		}

		public IAsyncOperation<IReadOnlyList<StorageFolder>> GetFoldersAsync()
		{
			var path = _path;
			return AsyncInfo.Run(ct => StorageIO.Run<IReadOnlyList<StorageFolder>>(() =>
			{
				if (!Directory.Exists(path)) throw StorageIO.FileMissing(path);
				return Directory.GetDirectories(path).OrderBy(d => d, StringComparer.Ordinal).Select(d => new StorageFolder(d)).ToList();
			}));
		}

		// ---- changing ----

		public IAsyncAction RenameAsync(string desiredName) => RenameAsync(desiredName, NameCollisionOption.FailIfExists);

		public IAsyncAction RenameAsync(string desiredName, NameCollisionOption option)
		{
			if (string.IsNullOrWhiteSpace(desiredName)) throw new ArgumentException("The name cannot be empty.", nameof(desiredName));
			return AsyncInfo.Run(ct => StorageIO.Run(() =>
			{
				lock (this)
				{
					if (!Directory.Exists(_path)) throw StorageIO.FileMissing(_path);
					var target = global::System.IO.Path.Combine(global::System.IO.Path.GetDirectoryName(global::System.IO.Path.TrimEndingDirectorySeparator(_path)), desiredName);
					if (string.Equals(target, _path, StringComparison.Ordinal)) return;
					if (File.Exists(target) || Directory.Exists(target))
					{
						switch (option)
						{
							case NameCollisionOption.GenerateUniqueName:
								target = StorageIO.UniquePath(target);
								break;
							case NameCollisionOption.ReplaceExisting when Directory.Exists(target):
								Directory.Delete(target, recursive: true);
								break;
							default:
								throw StorageIO.Exists(target);
						}
					}
					Directory.Move(_path, target);
					_path = target;
				}
			}));
		}

		public IAsyncAction DeleteAsync() => DeleteAsync(StorageDeleteOption.Default);

		public IAsyncAction DeleteAsync(StorageDeleteOption option)
		{
			var path = _path;
			return AsyncInfo.Run(ct => StorageIO.Run(() =>
			{
				// The option is ignored, and the folder and everything in it are always removed
				// for good. On the platform, Default sends them to the Recycle Bin and only
				// PermanentDelete skips it.
				if (!Directory.Exists(path)) throw StorageIO.FileMissing(path);
				Directory.Delete(path, recursive: true);
			}));
		}

		public IAsyncOperation<BasicProperties> GetBasicPropertiesAsync()
		{
			var path = _path;
			return AsyncInfo.Run(ct => StorageIO.Run(() =>
			{
				var info = new DirectoryInfo(path);
				if (!info.Exists) throw StorageIO.FileMissing(path);
				return new BasicProperties(0, new DateTimeOffset(info.LastWriteTimeUtc, TimeSpan.Zero), new DateTimeOffset(info.CreationTimeUtc, TimeSpan.Zero));
			}));
		}

		public override string ToString() => _path;
	}
}
