// Part of the stand-in for the Windows Runtime.
using System;
using System.IO;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Storage
{
	/// <summary>Reads and writes whole files.</summary>
	public static class FileIO
	{
		public static IAsyncOperation<IBuffer> ReadBufferAsync(IStorageFile file)
		{
			if (file == null) throw new ArgumentNullException(nameof(file));
			return AsyncInfo.Run(async ct =>
			{
				if (!File.Exists(file.Path)) throw StorageIO.FileMissing(file.Path);
				return (await File.ReadAllBytesAsync(file.Path, ct).ConfigureAwait(false)).AsBuffer();
			});
		}

		public static IAsyncAction WriteBufferAsync(IStorageFile file, IBuffer buffer)
		{
			if (file == null) throw new ArgumentNullException(nameof(file));
			if (buffer == null) throw new ArgumentNullException(nameof(buffer));
			var bytes = buffer.ToArray();
			// A file deleted since it was got is simply created again here; the platform fails
			// with FileNotFoundException instead.
			return AsyncInfo.Run(ct => File.WriteAllBytesAsync(file.Path, bytes, ct));
		}
	}
}
