/*
 * Shows a system save-file picker and returns the chosen file as an IAsyncValue. The picker is
 * built and shown through the dispatcher scheduler, and the result is observed on the background
 * scheduler, so callers continue off the UI thread.
 */
using System;
using System.IO;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using Windows.Storage.Pickers;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Services.Pickers
{
	public class FileSavePickerService : IFileSavePickerService
	{
		private readonly IScheduler _dispatcher;
		private readonly IScheduler _backgroundScheduler;

		public FileSavePickerService(IScheduler dispatcher, IScheduler backgroundScheduler)
		{
			_dispatcher = dispatcher;
			_backgroundScheduler = backgroundScheduler;
		}

		public IAsyncValue<Windows.Storage.IStorageFile> PickSaveFile(string suggestedFileName, FileLocation suggestedLocation, params FileType[] types)
		{
			// Passing null as the commit text leaves the picker's own button label in place.
			return PickSaveFile(suggestedFileName, null, suggestedLocation, types);
		}

		public IAsyncValue<Windows.Storage.IStorageFile> PickSaveFile(string suggestedFileName, string commitButtonText, FileLocation suggestedLocation, params FileType[] types)
		{
			// The picker is created and configured inside DeferredStart on the dispatcher, and
			// PickSaveFileAsync runs only after that; the resulting file is null when the user
			// cancels.
			return AsyncValue.DeferredStart(() =>
			{
				var saveFilePicker = new FileSavePicker();
				// One string feeds two settings: for "docs/report.pdf" the default extension
				// becomes ".pdf" and the suggested name becomes "report.pdf".
				saveFilePicker.DefaultFileExtension = Path.GetExtension(suggestedFileName);
				saveFilePicker.SuggestedFileName = Path.GetFileName(suggestedFileName);
				saveFilePicker.SuggestedStartLocation = suggestedLocation.ToSystemValue();
				if (!string.IsNullOrWhiteSpace(commitButtonText))
				{
					saveFilePicker.CommitButtonText = commitButtonText;
				}
				types
					.ForEach(t => saveFilePicker.FileTypeChoices.Add(t.Name, t.Extensions));

				return saveFilePicker;
			}, _dispatcher)
				.SelectValue(picker => picker.PickSaveFileAsync().AsTask().AsAsyncValue())
				.ObserveOn(_backgroundScheduler)
				.AsAsyncValue();
		}
	}
}
