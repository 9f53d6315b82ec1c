/*
 * Turns a stream reference into a temporary file. The async delegate opens the content, creates a
 * file named with a new Guid plus an extension taken from the content type, and copies the bytes
 * into it.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.Storage.Streams;

namespace velneNex.Umbrella.Extensions
{
	public static class RandomAccessStreamReferenceExtensions
	{
		/// <summary>
		/// Copies the referenced content (a shared image…) into a new file of the temporary
		/// folder, named after its content type ("image/png" gives a .png file), when subscribed
		/// to.
		/// </summary>
		public static IAsyncValue<IStorageFile> ToStorageFile(this IRandomAccessStreamReference reference)
		{
			if (reference == null)
			{
				// This check runs at the call itself, before any of the async work.
				throw new ArgumentNullException("reference");
			}

			return AsyncValue.FromTask<IStorageFile>(async ct =>
			{
				using (var content = await reference.OpenReadAsync().AsTask(ct))
				{
					var name = Guid.NewGuid().ToString("N") + GetExtension(content.ContentType);
					var file = await ApplicationData.Current.TemporaryFolder
						.CreateFileAsync(name, CreationCollisionOption.GenerateUniqueName)
						.AsTask(ct);

					using (var target = await file.OpenStreamForWriteAsync())
					{
						// Copies from position 0 of the content, using an 81920-byte buffer.
						await content.GetInputStreamAt(0).AsStreamForRead().CopyToAsync(target, 81920, ct);
					}

					return file;
				}
			});
		}

		private static string GetExtension(string contentType)
		{
			switch ((contentType ?? string.Empty).ToLowerInvariant())
			{
				case "image/jpeg":
				case "image/jpg":
					return ".jpg";
				case "image/png":
					return ".png";
				case "image/gif":
					return ".gif";
				case "image/bmp":
					return ".bmp";
				default:
					// Other types take the text after the last slash, so "video/mp4" gives ".mp4".
					// Text with no slash, or ending in a slash, gives ".bin".
					var slash = (contentType ?? string.Empty).LastIndexOf('/');
					return slash >= 0 && slash < contentType.Length - 1 ? "." + contentType.Substring(slash + 1).ToLowerInvariant() : ".bin";
			}
		}
	}
}
