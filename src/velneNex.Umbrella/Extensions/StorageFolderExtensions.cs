using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Windows.Storage;

namespace velneNex.Umbrella.Extensions
{
	public static class StorageFolderExtensions
	{
		/// <summary>
		/// The file of that name in the folder, or null when there is none.
		/// </summary>
		public static Task<StorageFile> TryGetFileAsync(this IStorageFolder folder, string name)
		{
			return folder.TryGetFileAsync(CancellationToken.None, name);
		}

		/// <summary>
		/// The file of that name in the folder, or null when there is none.
		/// </summary>
		public static async Task<StorageFile> TryGetFileAsync(this IStorageFolder folder, CancellationToken ct, string name)
		{
			if (folder == null)
			{
				throw new ArgumentNullException("folder");
			}

			try
			{
				return await folder.GetFileAsync(name).AsTask(ct);
			}
			catch (FileNotFoundException)
			{
				return null;
			}
			catch (DirectoryNotFoundException)
			{
				return null;
			}
		}

		/// <summary>
		/// The sub-folder of that name, or null when there is none.
		/// </summary>
		public static Task<StorageFolder> TryGetFolderAsync(this IStorageFolder folder, string name)
		{
			return folder.TryGetFolderAsync(CancellationToken.None, name);
		}

		/// <summary>
		/// The sub-folder of that name, or null when there is none.
		/// </summary>
		public static async Task<StorageFolder> TryGetFolderAsync(this IStorageFolder folder, CancellationToken ct, string name)
		{
			if (folder == null)
			{
				throw new ArgumentNullException("folder");
			}

			try
			{
				return await folder.GetFolderAsync(name).AsTask(ct);
			}
			catch (FileNotFoundException)
			{
				return null;
			}
			catch (DirectoryNotFoundException)
			{
				return null;
			}
		}
	}
}
