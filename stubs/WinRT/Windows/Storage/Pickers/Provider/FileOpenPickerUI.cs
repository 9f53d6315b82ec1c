// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.Foundation;

namespace Windows.Storage.Pickers.Provider
{
	/// <summary>
	/// The picker of another app while this app provides files to it: keeps the files the app adds (by id), takes only
	/// the allowed types, one file in single selection; <see cref="FileRemoved"/> tells when the user takes one out.
	/// </summary>
	public sealed class FileOpenPickerUI
	{
		private FileOpenPickerUI()
		{
		}

		private readonly Dictionary<string, IStorageFile> _files = new Dictionary<string, IStorageFile>(StringComparer.Ordinal);

		public event TypedEventHandler<FileOpenPickerUI, FileRemovedEventArgs> FileRemoved;

		public IReadOnlyList<string> AllowedFileTypes { get; }

		public FileSelectionMode SelectionMode { get; }

		public string Title { get; set; }

		public AddFileResult AddFile(string id, IStorageFile file)
		{
			if (id == null) throw new ArgumentNullException(nameof(id));
			if (file == null) throw new ArgumentNullException(nameof(file));
			if (!CanAddFile(file)) return AddFileResult.NotAllowed;
			lock (_files)
			{
				if (_files.ContainsKey(id)) return AddFileResult.AlreadyAdded;
				if (SelectionMode == FileSelectionMode.Single) _files.Clear();
				_files[id] = file;
				return AddFileResult.Added;
			}
		}

		public bool CanAddFile(IStorageFile file)
			=> AllowedFileTypes.Any(t => t == "*" || string.Equals(t, file.FileType, StringComparison.OrdinalIgnoreCase));

		/// <summary>The app takes a file out of the selection (no event: the event tells of the user's removals).</summary>
		public void RemoveFile(string id)
		{
			lock (_files) _files.Remove(id);
		}
	}
}
