// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Storage;

namespace Windows.System
{
	/// <summary>
	/// Hands URIs and files to other apps. This machine has no other apps to hand them to: the stand-in records each
	/// launch (see <see cref="Launched"/>) and answers that the launch succeeded.
	/// </summary>
	public static class Launcher
	{
		private static readonly List<Uri> _launched = new List<Uri>();

		/// <summary>Stand-in only: the URIs launched so far (files as file: URIs), oldest first.</summary>
		public static IReadOnlyList<Uri> Launched
		{
			get { lock (_launched) return _launched.ToArray(); }
		}

		public static IAsyncOperation<bool> LaunchUriAsync(Uri uri) => LaunchUriAsync(uri, null);

		public static IAsyncOperation<bool> LaunchUriAsync(Uri uri, LauncherOptions options)
		{
			if (uri == null) throw new ArgumentNullException(nameof(uri));
			return Record(uri);
		}

		public static IAsyncOperation<bool> LaunchFileAsync(IStorageFile file) => LaunchFileAsync(file, null);

		public static IAsyncOperation<bool> LaunchFileAsync(IStorageFile file, LauncherOptions options)
		{
			if (file == null) throw new ArgumentNullException(nameof(file));
			return Record(new Uri(file.Path));
		}

		private static IAsyncOperation<bool> Record(Uri uri)
		{
			lock (_launched) _launched.Add(uri);
			return AsyncInfo.FromResult(true);
		}
	}
}
