/*
 * Saves a file through a save picker: the source URI becomes a streamed StorageFile with a
 * thumbnail, and the picker supplies the target. The copy runs only once both are available.
 * SaveImage narrows this to the Pictures location and the image file types.
 */
using System;
using System.IO;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using Windows.Storage.Streams;
using velneNex.Umbrella.Concurrency;

namespace velneNex.Umbrella.Services.Pickers
{
    public static class FileSavePickerServiceExtensions
    {
        public static IAsyncValue<Unit> Save(this IFileSavePickerService service, Uri sourceFileUri, Uri thumbFileUri, FileLocation suggestedLocation, params FileType[] allowedFileTypes)
        {
            // The last path segment of the source becomes the suggested file name.
            var name = Path.GetFileName(sourceFileUri.LocalPath);
            IAsyncValue<Windows.Storage.StorageFile> sourceFileObs = AsyncValueExtensions.AsAsyncValue(Windows.Storage.StorageFile.CreateStreamedFileFromUriAsync(name, sourceFileUri, RandomAccessStreamReference.CreateFromUri(thumbFileUri)).AsTask());
            IAsyncValue<Windows.Storage.IStorageFile> targetFileObs = service.PickSaveFile(name, suggestedLocation, allowedFileTypes);
                        
            // Zip pairs the two single results. A null target yields an empty sequence, so nothing
            // is copied; otherwise SelectMany flattens in the copy's completion.
            return sourceFileObs.Zip(targetFileObs, (sourceFile, targetFile) => 
                targetFile != null 
                ? sourceFile.CopyAndReplaceAsync(targetFile).AsTask().AsAsyncValue() 
                : Observable.Empty<Unit>(Schedulers.Default))
                                .SelectMany(copy => copy)
                                .AsAsyncValue();
        }

        public static IAsyncValue<Unit> SaveImage(this IFileSavePickerService service, Uri sourceFileUri, Uri thumbFileUri)
        {
            return Save(service, sourceFileUri, thumbFileUri, FileLocation.Pictures, FileType.Images);
        }

        /// <summary>
        /// new Uri throws on a string that is not an absolute URI.
        /// </summary>
        public static IAsyncValue<Unit> SaveImage(this IFileSavePickerService service, string sourceFileUri, string thumbFileUri)
        {
            return SaveImage(service, new Uri(sourceFileUri), new Uri(thumbFileUri));
        }
    }
}
