// Part of the stand-in for the Windows Runtime.
using System.Threading.Tasks;
using Windows.Storage;

namespace System.IO
{
	/// <summary>Opens storage files as .NET streams.</summary>
	public static class WindowsRuntimeStorageExtensions
	{
		/// <summary>The file for reading, from its start.</summary>
		public static Task<Stream> OpenStreamForReadAsync(this IStorageFile windowsRuntimeFile)
		{
			if (windowsRuntimeFile == null) throw new ArgumentNullException(nameof(windowsRuntimeFile));
			var path = windowsRuntimeFile.Path;
			return Task.Run<Stream>(() =>
			{
				if (!File.Exists(path)) throw new FileNotFoundException("The system cannot find the file specified.", path);
				return new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
			});
		}

		/// <summary>The file for writing (and reading), from its start; the content is kept until overwritten or truncated.</summary>
		public static Task<Stream> OpenStreamForWriteAsync(this IStorageFile windowsRuntimeFile)
		{
			if (windowsRuntimeFile == null) throw new ArgumentNullException(nameof(windowsRuntimeFile));
			var path = windowsRuntimeFile.Path;
			return Task.Run<Stream>(() =>
			{
				if (!File.Exists(path)) throw new FileNotFoundException("The system cannot find the file specified.", path);
				return new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.Read | FileShare.Delete);
			});
		}
	}
}
