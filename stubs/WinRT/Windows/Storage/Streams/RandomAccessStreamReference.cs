// Part of the stand-in for the Windows Runtime.
using System;
using System.IO;
using System.Net.Http;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;

namespace Windows.Storage.Streams
{
	/// <summary>Opens a stream on demand: from a URI (file, app data or web), a storage file or a stream.</summary>
	public sealed class RandomAccessStreamReference : IRandomAccessStreamReference
	{
		private static readonly HttpClient Http = new HttpClient();

		private readonly Func<IAsyncOperation<IRandomAccessStreamWithContentType>> _open;

		private RandomAccessStreamReference(Func<IAsyncOperation<IRandomAccessStreamWithContentType>> open)
		{
			_open = open;
		}

		public static RandomAccessStreamReference CreateFromUri(Uri uri)
		{
			if (uri == null) throw new ArgumentNullException(nameof(uri));
			return new RandomAccessStreamReference(() => AsyncInfo.Run<IRandomAccessStreamWithContentType>(async ct =>
			{
				if (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
				{
					using (var response = await Http.GetAsync(uri, ct).ConfigureAwait(false))
					{
						response.EnsureSuccessStatusCode();
						var bytes = await response.Content.ReadAsByteArrayAsync(ct).ConfigureAwait(false);
						return new NetStreamAdapter(new MemoryStream(bytes), response.Content.Headers.ContentType?.MediaType);
					}
				}
				var file = await StorageFile.GetFileFromApplicationUriAsync(uri).AsTask(ct).ConfigureAwait(false);
				return await file.OpenReadAsync().AsTask(ct).ConfigureAwait(false);
			}));
		}

		public static RandomAccessStreamReference CreateFromFile(IStorageFile file)
		{
			if (file == null) throw new ArgumentNullException(nameof(file));
			return new RandomAccessStreamReference(file.OpenReadAsync);
		}

		public static RandomAccessStreamReference CreateFromStream(IRandomAccessStream stream)
		{
			if (stream == null) throw new ArgumentNullException(nameof(stream));
			return new RandomAccessStreamReference(() => AsyncInfo.Run<IRandomAccessStreamWithContentType>(ct =>
			{
				// Each opening reads the stream from its start, through a copy, so the given stream stays usable.
				var clone = stream.CloneStream();
				clone.Seek(0);
				var result = clone as IRandomAccessStreamWithContentType
					?? new NetStreamAdapter(((INetStreamBacked)clone).Stream, null, ownsStream: true);
				return global::System.Threading.Tasks.Task.FromResult(result);
			}));
		}

		public IAsyncOperation<IRandomAccessStreamWithContentType> OpenReadAsync() => _open();
	}
}
