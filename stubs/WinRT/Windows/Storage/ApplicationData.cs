// Part of the stand-in for the Windows Runtime.
using System;
using System.IO;

namespace Windows.Storage
{
	/// <summary>
	/// The app's data store on disk, under the folder named by the SOLRIDEX_DATA environment variable (default:
	/// "Solridex" in the temporary directory): LocalState, RoamingState and TempState folders, and the local and
	/// roaming settings, each kept in a file under Settings.
	/// </summary>
	public sealed class ApplicationData
	{
		private static readonly Lazy<ApplicationData> _current = new Lazy<ApplicationData>(() => new ApplicationData(RootPath()));

		private ApplicationData(string root)
		{
			LocalFolder = new StorageFolder(Directory.CreateDirectory(Path.Combine(root, "LocalState")).FullName);
			RoamingFolder = new StorageFolder(Directory.CreateDirectory(Path.Combine(root, "RoamingState")).FullName);
			TemporaryFolder = new StorageFolder(Directory.CreateDirectory(Path.Combine(root, "TempState")).FullName);
			var settings = Directory.CreateDirectory(Path.Combine(root, "Settings")).FullName;
			var local = new SettingsFile(Path.Combine(settings, "local.json"));
			var roaming = new SettingsFile(Path.Combine(settings, "roaming.json"));
			LocalSettings = new ApplicationDataContainer(local, local.Root, string.Empty, ApplicationDataLocality.Local);
			RoamingSettings = new ApplicationDataContainer(roaming, roaming.Root, string.Empty, ApplicationDataLocality.Roaming);
		}

		public static ApplicationData Current => _current.Value;

		public StorageFolder LocalFolder { get; }

		public StorageFolder RoamingFolder { get; }

		public StorageFolder TemporaryFolder { get; }

		public ApplicationDataContainer LocalSettings { get; }

		public ApplicationDataContainer RoamingSettings { get; }

		internal static string RootPath()
		{
			var configured = Environment.GetEnvironmentVariable("SOLRIDEX_DATA");
			return string.IsNullOrWhiteSpace(configured)
				? Path.Combine(Path.GetTempPath(), "Solridex")
				: Path.GetFullPath(configured);
		}

		/// <summary>
		/// The disk path of an app URI: ms-appx:///x (beside the program), ms-appdata:///local|roaming|temp/x (the data
		/// folders) or file:///x.
		/// </summary>
		internal static string PathOf(Uri uri)
		{
			if (uri == null) throw new ArgumentNullException(nameof(uri));
			if (!uri.IsAbsoluteUri) throw new ArgumentException("The URI must be absolute.", nameof(uri));
			var relative = Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/');
			switch (uri.Scheme.ToLowerInvariant())
			{
				case "file":
					return uri.LocalPath;
				case "ms-appx":
				case "ms-appx-web":
					return StorageIO.Combine(AppContext.BaseDirectory, relative);
				case "ms-appdata":
					var slash = relative.IndexOf('/');
					var area = slash < 0 ? relative : relative.Substring(0, slash);
					var rest = slash < 0 ? string.Empty : relative.Substring(slash + 1);
					StorageFolder folder;
					switch (area.ToLowerInvariant())
					{
						case "local": folder = Current.LocalFolder; break;
						case "roaming": folder = Current.RoamingFolder; break;
						case "temp": folder = Current.TemporaryFolder; break;
						default: throw new ArgumentException("Unknown application data folder: " + area, nameof(uri));
					}
					return rest.Length == 0 ? folder.Path : StorageIO.Combine(folder.Path, rest);
				default:
					throw new ArgumentException("Not an application URI: " + uri, nameof(uri));
			}
		}
	}
}
