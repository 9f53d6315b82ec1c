// Part of the stand-in for the Windows Runtime.
using System.Collections.Generic;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;

namespace Windows.Storage.Pickers
{
	/// <summary>
	/// Lets the user choose where to save a file. This machine has no user to choose: the pick ends as a cancelled one
	/// does (no file).
	/// </summary>
	public sealed class FileSavePicker
	{
		public string CommitButtonText { get; set; }
		public string DefaultFileExtension { get; set; }
		public string SuggestedFileName { get; set; }
		public PickerLocationId SuggestedStartLocation { get; set; }
		public IDictionary<string, IList<string>> FileTypeChoices { get; } = new Dictionary<string, IList<string>>();

		public IAsyncOperation<StorageFile> PickSaveFileAsync() => AsyncInfo.FromResult<StorageFile>(null);
	}
}
