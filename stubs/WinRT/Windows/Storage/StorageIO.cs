// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Windows.Storage
{
	/// <summary>What the stand-in's files and folders share: names, collisions and the errors the platform raises.</summary>
	internal static class StorageIO
	{
		/// <summary>The HRESULT of ERROR_ALREADY_EXISTS, which the platform raises on a name collision.</summary>
		public const int AlreadyExists = unchecked((int)0x800700B7);

		private static readonly Dictionary<string, string> ContentTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
		{
			[".jpg"] = "image/jpeg",
			[".jpeg"] = "image/jpeg",
			[".png"] = "image/png",
			[".gif"] = "image/gif",
			[".bmp"] = "image/bmp",
			[".txt"] = "text/plain",
			[".htm"] = "text/html",
			[".html"] = "text/html",
			[".xml"] = "text/xml",
			[".json"] = "application/json",
			[".rtf"] = "application/rtf",
			[".zip"] = "application/zip",
			[".mp3"] = "audio/mpeg",
			[".mp4"] = "video/mp4",
		};

		public static string ContentTypeOf(string path)
			=> ContentTypes.TryGetValue(Path.GetExtension(path) ?? string.Empty, out var type) ? type : "application/octet-stream";

		public static IOException Exists(string path)
			=> new IOException("Cannot create a file when that file already exists: " + path) { HResult = AlreadyExists };

		/// <summary>Checks a name given for an item inside a folder; relative paths with either separator are allowed.</summary>
		public static string Combine(string folder, string name)
		{
			if (string.IsNullOrWhiteSpace(name)) throw new ArgumentException("The name cannot be empty.", nameof(name));
			var relative = name.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
			if (Path.IsPathRooted(relative)) throw new ArgumentException("The name must be relative to the folder.", nameof(name));
			return Path.Combine(folder, relative);
		}

		/// <summary>"name.ext", then "name (2).ext", "name (3).ext"… until one is free.</summary>
		public static string UniquePath(string path)
		{
			if (!File.Exists(path) && !Directory.Exists(path)) return path;
			var folder = Path.GetDirectoryName(path);
			var stem = Path.GetFileNameWithoutExtension(path);
			var extension = Path.GetExtension(path);
			for (var i = 2; ; i++)
			{
				var candidate = Path.Combine(folder, stem + " (" + i + ")" + extension);
				if (!File.Exists(candidate) && !Directory.Exists(candidate)) return candidate;
			}
		}

		/// <summary>Where a file moved or copied to <paramref name="target"/> goes, after the collision rule.</summary>
		public static string Resolve(string target, NameCollisionOption option)
		{
			if (!File.Exists(target) && !Directory.Exists(target)) return target;
			switch (option)
			{
				case NameCollisionOption.GenerateUniqueName:
					return UniquePath(target);
				case NameCollisionOption.ReplaceExisting:
					if (Directory.Exists(target)) throw Exists(target);
					return target;
				default:
					throw Exists(target);
			}
		}

		public static FileNotFoundException FileMissing(string path)
			=> new FileNotFoundException("The system cannot find the file specified.", path);

		public static Task Run(Action action) => Task.Run(action);

		public static Task<T> Run<T>(Func<T> function) => Task.Run(function);
	}
}
