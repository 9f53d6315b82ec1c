// Part of the stand-in for the Windows Runtime.
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Storage;

namespace Windows.System
{
	/// <summary>
	/// Hands URIs and files to other apps. This machine has no other apps to hand them to: the stand-in answers that
	/// the launch succeeded.
	/// </summary>
	public static class Launcher
	{
		public static IAsyncOperation<bool> LaunchUriAsync(Uri uri) => LaunchUriAsync(uri, null);

		public static IAsyncOperation<bool> LaunchUriAsync(Uri uri, LauncherOptions options)
		{
			if (uri == null) throw new ArgumentNullException(nameof(uri));
			return AsyncInfo.FromResult(true);
		}

		public static IAsyncOperation<bool> LaunchFileAsync(IStorageFile file) => LaunchFileAsync(file, null);

		public static IAsyncOperation<bool> LaunchFileAsync(IStorageFile file, LauncherOptions options)
		{
			if (file == null) throw new ArgumentNullException(nameof(file));
			return AsyncInfo.FromResult(true);
		}
	}
}
