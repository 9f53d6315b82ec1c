using System.Collections.Generic;
using Windows.Storage;

namespace velneNex.Umbrella.WinRT.Utilities.Services.Pickers
{
	/// <summary>
	/// Allows to save a file using the SavePicker.
	/// </summary>
	public interface IFileSavePickerService
	{
		/// <summary>
		/// Opens the Picker.
		/// </summary>
		/// <param name="suggestedFileName">
		/// The sugested filename.
		/// </param>
		/// <param name="suggestedLocation">
		/// The sugested storage location.
		/// </param>
		/// <param name="types">
		/// The save types to save the file as.
		/// </param>
		/// <returns>
		/// A file to save.
		/// </returns>
		IAsyncValue<IStorageFile> PickSaveFile(string suggestedFileName, FileLocation suggestedLocation, params FileType[] types);

		/// <summary>
		/// Opens the Picker.
		/// </summary>
		/// <param name="suggestedFileName">
		/// The sugested filename.
		/// </param>
		/// <param name="commitButtonText">
		/// The text to display on the commit button.
		/// </param>
		/// <param name="suggestedLocation">
		/// The sugested storage location.
		/// </param>
		/// <param name="types">
		/// The save types to save the file as.
		/// </param>
		/// <returns>
		/// A file to save.
		/// </returns>
		IAsyncValue<IStorageFile> PickSaveFile(string suggestedFileName, string commitButtonText, FileLocation suggestedLocation, params FileType[] types);
	}

	/// <summary>
	/// A mode to display the file in.
	/// </summary>
	public enum FileViewMode
	{
		/// <summary>
		/// Files are listed normally.
		/// </summary>
		List,
		/// <summary>
		/// Files are listed as thumbnails.
		/// </summary>
		Thumbnail
	}

	/// <summary>
	/// The possible save locations for a file.
	/// </summary>
	public enum FileLocation
	{
		/// <summary>
		/// The save location is the pictures directory.
		/// </summary>
		Pictures,
		/// <summary>
		/// The save location is the music directory.
		/// </summary>
		Music,
		/// <summary>
		/// The save location is the video directory.
		/// </summary>
		Video,
		/// <summary>
		/// The save location is the documents directory.
		/// </summary>
		Documents,
		/// <summary>
		/// The save location is the downloads directory.
		/// </summary>
		Downloads
	}
}
