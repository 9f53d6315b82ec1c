/*
 * Saves a file through the save picker. A streamed storage file is built over the source URI with
 * a thumbnail, and the user is asked for a target with the same name. When both complete, Zip
 * pairs them, the source is copied over the target, and SelectMany flattens the inner copy into
 * one result.
 */
#region Using Directives

using System;
using System.IO;
using System.Reactive;
using System.Reactive.Linq;
using Windows.Storage;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using System.Reactive.Subjects;

#endregion

namespace velneNex.Umbrella.WinRT.Utilities.Services.Pickers
{
	public static class FileSavePickerServiceExtensions
	{
		public static IAsyncValue<Unit> Save(this IFileSavePickerService service, Uri sourceFileUri,
											 Uri thumbFileUri, FileLocation suggestedLocation,
											 params FileType[] allowedFileTypes)
		{
			var name = Path.GetFileName(sourceFileUri.LocalPath);

			var source =
				StorageFile.CreateStreamedFileFromUriAsync(
					name,
					sourceFileUri,
					Windows.Storage.Streams.RandomAccessStreamReference.CreateFromUri(thumbFileUri))
					.AsTask()
					.AsAsyncValue();

			var target = service.PickSaveFile(name, suggestedLocation, allowedFileTypes);
			return source.Zip(target, (sourceFile, targetFile) =>
                {
                    // When no target file comes back, an empty sequence is returned instead, so
                    // nothing is copied.
                    if (targetFile != null)
                    {
                        IObservable<Unit> copy = sourceFile.CopyAndReplaceAsync(targetFile)
                                   .AsTask()
                                   .AsAsyncValue();
                        return copy;
                    }
							return Observable.Empty<Unit>(Schedulers.Default);
                    
                })
						.SelectMany(copy => copy)
						.AsAsyncValue();
		}

		public static IAsyncValue<Unit> SaveImage(this IFileSavePickerService service, Uri sourceFileUri, Uri thumbFileUri)
		{
			return service.Save(sourceFileUri, thumbFileUri, FileLocation.Pictures, FileType.Images);
		}

		public static IAsyncValue<Unit> SaveImage(this IFileSavePickerService service, string sourceFileUri, string thumbFileUri)
		{
			// new Uri throws on a null or relative string, so both arguments must be absolute
			// URIs.
			return service.SaveImage(new Uri(sourceFileUri), new Uri(thumbFileUri));
		}
	}
}
