/*
 * Asks for a file to save, given a suggested name, a location and the allowed file types, and
 * optionally a commit button text.
 */
using Windows.Storage;

namespace velneNex.Umbrella.Services.Pickers
{
	public interface IFileSavePickerService
	{
		IAsyncValue<IStorageFile> PickSaveFile(string suggestedFileName, FileLocation suggestedLocation, params FileType[] types);
		IAsyncValue<IStorageFile> PickSaveFile(string suggestedFileName, string commitButtonText, FileLocation suggestedLocation, params FileType[] types);
	}
}
