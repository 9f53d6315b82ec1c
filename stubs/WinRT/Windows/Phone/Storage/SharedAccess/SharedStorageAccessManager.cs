// Part of the stand-in for the Windows Runtime.
using System.IO;
using Windows.Foundation;
using Windows.Storage;

namespace Windows.Phone.Storage.SharedAccess
{
	/// <summary>Files shared by other apps through tokens; this machine has no other apps, so no token is known.
	/// (The namespace Windows.Phone.Storage is imported by interfaces in part 008.)</summary>
	public static class SharedStorageAccessManager
	{
		public static IAsyncOperation<StorageFile> CopySharedFileAsync(IStorageFolder destinationFolder, string desiredNewName, NameCollisionOption option, string fileId)
			=> global::System.Runtime.InteropServices.WindowsRuntime.AsyncInfo.FromException<StorageFile>(new FileNotFoundException("No shared file has the token " + fileId));
	}
}
