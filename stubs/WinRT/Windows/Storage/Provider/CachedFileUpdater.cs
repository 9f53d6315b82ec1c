// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;

namespace Windows.Storage.Provider
{
	/// <summary>Keeps, per file path, how the app wants to be asked to update a file it provides.</summary>
	public static class CachedFileUpdater
	{
		private static readonly Dictionary<string, UpdateInformation> _updates = new Dictionary<string, UpdateInformation>(StringComparer.Ordinal);

		public static void SetUpdateInformation(IStorageFile file, string contentId, ReadActivationMode readMode, WriteActivationMode writeMode, CachedFileOptions options)
		{
			if (file == null) throw new ArgumentNullException(nameof(file));
			lock (_updates) _updates[file.Path] = new UpdateInformation(contentId, readMode, writeMode, options);
		}

		internal sealed class UpdateInformation
		{
			public UpdateInformation(string contentId, ReadActivationMode readMode, WriteActivationMode writeMode, CachedFileOptions options)
			{
				ContentId = contentId;
				ReadMode = readMode;
				WriteMode = writeMode;
				Options = options;
			}

			public string ContentId { get; }
			public ReadActivationMode ReadMode { get; }
			public WriteActivationMode WriteMode { get; }
			public CachedFileOptions Options { get; }
		}
	}
}
