// Part of the stand-in for the Windows Runtime.
using System;
using System.IO;
using System.Net.Http;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Storage.FileProperties;
using Windows.Storage.Streams;

namespace Windows.Storage
{
	/// <summary>A file on disk, over System.IO. Moving or renaming it changes where this object points.</summary>
	public sealed class StorageFile : IStorageFile, IStorageItemProperties
	{
		private static readonly HttpClient Http = new HttpClient();

		private string _path;

		internal StorageFile(string path)
		{
			_path = global::System.IO.Path.GetFullPath(path);
		}

		public string Path => _path;

		public string Name => global::System.IO.Path.GetFileName(_path);

		public string DisplayName => global::System.IO.Path.GetFileNameWithoutExtension(_path);

		/// <summary>The extension with its dot, e.g. ".png"; empty when there is none.</summary>
		public string FileType => global::System.IO.Path.GetExtension(_path);

		public string ContentType => StorageIO.ContentTypeOf(_path);

		public StorageItemContentProperties Properties => new StorageItemContentProperties(this);

		// ---- getting files ----

		public static IAsyncOperation<StorageFile> GetFileFromPathAsync(string path)
		{
			if (path == null) throw new ArgumentNullException(nameof(path));
			return AsyncInfo.Run(ct => StorageIO.Run(() =>
			{
				// A relative path is resolved against the working directory here. The platform
				// takes only absolute paths and throws ArgumentException for a relative one.
				if (Directory.Exists(path) || !File.Exists(path)) throw StorageIO.FileMissing(path);
				return new StorageFile(path);
			}));
		}

		/// <summary>
		/// A file named by an app URI: ms-appx:/// (beside the program), ms-appdata:///local|roaming|temp/ (the app's
		/// data folders) or file:///.
		/// </summary>
		public static IAsyncOperation<StorageFile> GetFileFromApplicationUriAsync(Uri uri)
		{
			if (uri == null) throw new ArgumentNullException(nameof(uri));
			return AsyncInfo.Run(ct => StorageIO.Run(() =>
			{
				var path = ApplicationData.PathOf(uri);
				if (!File.Exists(path)) throw StorageIO.FileMissing(path);
				return new StorageFile(path);
			}));
		}

		/// <summary>A file whose content comes from <paramref name="uri"/>, fetched into the temporary folder.</summary>
		public static IAsyncOperation<StorageFile> CreateStreamedFileFromUriAsync(string displayNameWithExtension, Uri uri, IRandomAccessStreamReference thumbnail)
		{
			if (displayNameWithExtension == null) throw new ArgumentNullException(nameof(displayNameWithExtension));
			if (uri == null) throw new ArgumentNullException(nameof(uri));
			return AsyncInfo.Run(async ct =>
			{
				// The thumbnail argument is ignored, and the whole content is fetched at once,
				// before the file is handed back. The platform fetches a streamed file's content
				// only when it is first opened.
				var folder = global::System.IO.Path.Combine(ApplicationData.Current.TemporaryFolder.Path, "Streamed", Guid.NewGuid().ToString("N"));
				Directory.CreateDirectory(folder);
				var path = StorageIO.Combine(folder, global::System.IO.Path.GetFileName(displayNameWithExtension));
				Stream source;
				if (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
				{
					var response = await Http.GetAsync(uri, HttpCompletionOption.ResponseHeadersRead, ct).ConfigureAwait(false);
					response.EnsureSuccessStatusCode();
					source = await response.Content.ReadAsStreamAsync(ct).ConfigureAwait(false);
				}
				else
				{
					source = File.OpenRead(ApplicationData.PathOf(uri));
				}
				using (source)
				using (var target = File.Create(path))
				{
					await source.CopyToAsync(target, 81920, ct).ConfigureAwait(false);
				}
				return new StorageFile(path);
			});
		}

		// ---- opening ----

		public IAsyncOperation<IRandomAccessStream> OpenAsync(FileAccessMode accessMode)
		{
			var path = _path;
			return AsyncInfo.Run<IRandomAccessStream>(ct => StorageIO.Run<IRandomAccessStream>(() => Open(path, accessMode)));
		}

		public IAsyncOperation<IRandomAccessStreamWithContentType> OpenReadAsync()
		{
			var path = _path;
			return AsyncInfo.Run<IRandomAccessStreamWithContentType>(ct => StorageIO.Run<IRandomAccessStreamWithContentType>(() => Open(path, FileAccessMode.Read)));
		}

		public IAsyncOperation<IInputStream> OpenSequentialReadAsync()
		{
			var path = _path;
			return AsyncInfo.Run<IInputStream>(ct => StorageIO.Run<IInputStream>(() => Open(path, FileAccessMode.Read)));
		}

		public IAsyncOperation<StorageStreamTransaction> OpenTransactedWriteAsync()
		{
			var path = _path;
			return AsyncInfo.Run(ct => StorageIO.Run(() =>
			{
				if (!File.Exists(path)) throw StorageIO.FileMissing(path);
				return new StorageStreamTransaction(path);
			}));
		}

		private static NetStreamAdapter Open(string path, FileAccessMode accessMode)
		{
			if (!File.Exists(path)) throw StorageIO.FileMissing(path);
			Func<Stream> open = accessMode == FileAccessMode.Read
				? () => new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete)
				: (Func<Stream>)(() => new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.Read | FileShare.Delete));
			return new NetStreamAdapter(open(), StorageIO.ContentTypeOf(path), ownsStream: true, reopen: open);
		}

		public IAsyncAction RenameAsync(string desiredName, NameCollisionOption option)
		{
			if (string.IsNullOrWhiteSpace(desiredName)) throw new ArgumentException("The name cannot be empty.", nameof(desiredName));
			return AsyncInfo.Run(ct => StorageIO.Run(() =>
			{
				var target = global::System.IO.Path.Combine(global::System.IO.Path.GetDirectoryName(_path), desiredName);
				if (string.Equals(target, _path, StringComparison.Ordinal)) return;
				MoveTo(target, option);
			}));
		}

		public IAsyncAction DeleteAsync() => DeleteAsync(StorageDeleteOption.Default);

		public IAsyncAction DeleteAsync(StorageDeleteOption option)
		{
			var path = _path;
			return AsyncInfo.Run(ct => StorageIO.Run(() =>
			{
				// The option is ignored, and the file is always removed for good. On the platform,
				// Default sends it to the Recycle Bin and only PermanentDelete skips it.
				if (!File.Exists(path)) throw StorageIO.FileMissing(path);
				File.Delete(path);
			}));
		}

		public IAsyncAction MoveAsync(IStorageFolder destinationFolder) => MoveAsync(destinationFolder, Name, NameCollisionOption.FailIfExists);

		public IAsyncAction MoveAsync(IStorageFolder destinationFolder, string desiredNewName, NameCollisionOption option)
		{
			if (destinationFolder == null) throw new ArgumentNullException(nameof(destinationFolder));
			return AsyncInfo.Run(ct => StorageIO.Run(() => MoveTo(StorageIO.Combine(destinationFolder.Path, desiredNewName), option)));
		}

		public IAsyncAction MoveAndReplaceAsync(IStorageFile fileToReplace)
		{
			if (fileToReplace == null) throw new ArgumentNullException(nameof(fileToReplace));
			return AsyncInfo.Run(ct => StorageIO.Run(() => MoveTo(fileToReplace.Path, NameCollisionOption.ReplaceExisting)));
		}

		public IAsyncAction CopyAndReplaceAsync(IStorageFile fileToReplace)
		{
			if (fileToReplace == null) throw new ArgumentNullException(nameof(fileToReplace));
			var path = _path;
			return AsyncInfo.Run(ct => StorageIO.Run(() =>
			{
				if (!File.Exists(path)) throw StorageIO.FileMissing(path);
				if (!File.Exists(fileToReplace.Path)) throw StorageIO.FileMissing(fileToReplace.Path);
				File.Copy(path, fileToReplace.Path, overwrite: true);
			}));
		}

		private void MoveTo(string target, NameCollisionOption option)
		{
			lock (this)
			{
				if (!File.Exists(_path)) throw StorageIO.FileMissing(_path);
				target = StorageIO.Resolve(global::System.IO.Path.GetFullPath(target), option);
				File.Move(_path, target, overwrite: true);
				_path = target;
			}
		}

		// ---- properties ----

		public IAsyncOperation<BasicProperties> GetBasicPropertiesAsync()
		{
			var path = _path;
			return AsyncInfo.Run(ct => StorageIO.Run(() =>
			{
				var info = new FileInfo(path);
				if (!info.Exists) throw StorageIO.FileMissing(path);
				// ItemDate is always the creation time here. The platform gives the item's most
				// relevant date, such as the date a photo was taken.
				return new BasicProperties((ulong)info.Length, new DateTimeOffset(info.LastWriteTimeUtc, TimeSpan.Zero), new DateTimeOffset(info.CreationTimeUtc, TimeSpan.Zero));
			}));
		}

		public IAsyncOperation<StorageItemThumbnail> GetThumbnailAsync(ThumbnailMode mode) => GetThumbnailAsync(mode, 0);

		/// <summary>
		/// The thumbnail of an image file is the image, scaled down so that its longest side is
		/// <paramref name="requestedSize"/> (PNG and JPEG; other images as they are); other files have none (the
		/// operation gives null, as the platform does when it has no thumbnail).
		/// </summary>
		public IAsyncOperation<StorageItemThumbnail> GetThumbnailAsync(ThumbnailMode mode, uint requestedSize)
		{
			var path = _path;
			// The mode is ignored here. The platform uses it to choose the kind and size of
			// thumbnail it returns.
			return AsyncInfo.Run(ct => StorageIO.Run(() =>
			{
				if (!File.Exists(path)) throw StorageIO.FileMissing(path);
				var type = StorageIO.ContentTypeOf(path);
				if (!type.StartsWith("image/", StringComparison.Ordinal)) return null;
				var bytes = File.ReadAllBytes(path);
				return new StorageItemThumbnail(Windows.Graphics.Imaging.Thumbnails.Shrink(bytes, requestedSize, out var thumbnailType) ?? bytes, thumbnailType ?? type);
			}));
		}

		public override string ToString() => _path;
	}
}
