using System.IO;
using System.Threading.Tasks;
using Windows.Storage;

namespace Solridex.Business.Extensions
{
	/// <summary>
	/// Moves files and folders by path, as the library's storage upgrade does.
	/// </summary>
	public static class StorageItemMoveExtensions
	{
		/// <summary>
		/// Moves a folder, with its content, into the folder at <paramref name="destinationFolderPath"/>.
		/// A folder of the same name already there receives the content.
		/// </summary>
		public static Task MoveAsync(this StorageFolder folder, string destinationFolderPath)
		{
			return Task.Run(() => MoveDirectory(folder.Path, Path.Combine(destinationFolderPath, folder.Name)));
		}

		/// <summary>
		/// Moves a file into the folder at <paramref name="destinationFolderPath"/>, replacing a
		/// file of the same name.
		/// </summary>
		public static Task MoveAsync(this StorageFile file, string destinationFolderPath)
		{
			return Task.Run(() => File.Move(file.Path, Path.Combine(destinationFolderPath, file.Name), true));
		}

		private static void MoveDirectory(string source, string destination)
		{
			if (!Directory.Exists(destination))
			{
				Directory.Move(source, destination);
				return;
			}

			foreach (var file in Directory.GetFiles(source))
			{
				File.Move(file, Path.Combine(destination, Path.GetFileName(file)), true);
			}

			foreach (var directory in Directory.GetDirectories(source))
			{
				MoveDirectory(directory, Path.Combine(destination, Path.GetFileName(directory)));
			}

			Directory.Delete(source, true);
		}
	}
}
