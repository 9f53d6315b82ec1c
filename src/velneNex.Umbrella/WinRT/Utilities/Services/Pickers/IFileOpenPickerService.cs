using Windows.Storage;

namespace velneNex.Umbrella.WinRT.Utilities.Services.Pickers
{
	/// <summary>
	/// Allows to open a file using the FileOpenPicker.
	/// </summary>
	public interface IFileOpenPickerService
	{
		/// <summary>
		/// Opens the Picker in order to chose multiple files.
		/// </summary>
		/// <param name="filters">
		/// The filter strings.
		/// </param>
		/// <param name="commitButtonText">
		/// The text to display on the commit button.
		/// </param>
		/// <param name="viewMode">
		/// The mode of display the command uses.
		/// </param>
		/// <returns>
		/// A collection of StorageFiles.
		/// </returns>
		IAsyncValue<IStorageFile[]> PickMultipleFiles(string[] filters, string commitButtonText, FileViewMode viewMode = FileViewMode.Thumbnail);

		/// <summary>
		/// Opens the Picker in order to chose a single file.
		/// </summary>
		/// <param name="filters">
		/// The filter strings.
		/// </param>
		/// <param name="commitButtonText">
		/// The text to display on the commit button.
		/// </param>
		/// <param name="viewMode">
		/// The mode of display the command uses.
		/// </param>
		/// <returns>
		/// A StorageFile.
		/// </returns>
		IAsyncValue<IStorageFile> PickSingleFile(string[] filters, string commitButtonText, FileViewMode viewMode = FileViewMode.Thumbnail);
	}
}
