/*
 * Reads an image file as bytes or as a stream, optionally turned upright according to its stored
 * orientation and shrunk to a maximum height, and wraps file operations so that a missing file is
 * logged instead of thrown. GetImageStream wraps GetImageBytes, which returns the raw file bytes
 * when no transform is requested and otherwise hands off to ProcessImage. ProcessImage works out
 * the target size in display orientation, then transcodes the file through a bitmap decoder and
 * encoder into an in-memory stream.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Windows.Graphics.Imaging;
using Windows.Storage;
using Windows.Storage.FileProperties;
using Windows.Storage.Streams;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using Windows.Foundation;

namespace ApplicationFramework.Extensions
{
    public static class StorageFileExtensions
    {
        /// <summary>
        /// Runs execute with the token and the file; a FileNotFoundException is logged and becomes
        /// default(T), which is null for reference types, while any other exception propagates.
        /// </summary>
        public static async Task<T> SafeFileOperation<T>(this StorageFile file, CancellationToken ct, Func<CancellationToken, StorageFile, Task<T>> execute)
        {
            try
            {
                return await execute(ct, file);
            }
            catch (FileNotFoundException exception)
            {
                file.Log().ErrorIfEnabled(() => "File not found trying to execute file operation", exception);
                return default(T);
            }
        }

        /// <summary>
        /// Same handling without a result: a FileNotFoundException is only logged, so callers
        /// cannot tell that the operation did not run.
        /// </summary>
        public static async Task SafeFileOperation(this StorageFile file, CancellationToken ct, Func<CancellationToken, StorageFile, Task> execute)
        {
            try
            {
                await execute(ct, file);
            }
            catch (FileNotFoundException exception)
            {
                file.Log().ErrorIfEnabled(() => "File not found trying to execute file operation", exception);
            }
        }

        public static async Task<Stream> GetImageStream(this StorageFile file, CancellationToken ct, uint heightToShrinkTo = 0, bool rotate = true)
        {
            var bytes = await file.GetImageBytes(ct, heightToShrinkTo, rotate);

            // GetImageBytes returns an empty array when the file has no image properties, and that
            // case is surfaced here as a null stream.
            if (bytes == null || bytes.Length == 0)
            {
                return null;
            }
            
            return new MemoryStream(bytes);
        }

        public static async Task<byte[]> GetImageBytes(this StorageFile file, CancellationToken ct, uint heightToShrinkTo = 0, bool rotate = true)
        {
                var imageProperties = await file.Properties.GetImagePropertiesAsync().AsTask(ct);

                if (imageProperties == null)
                {
                    return new byte[0];
                }
                // With no shrinking and no rotation, the file bytes are returned unchanged, and
                // the decode and re-encode are skipped.
                if (heightToShrinkTo == 0 && rotate == false)
                {
                    using (var fileToStreamFrom = await file.OpenAsync(FileAccessMode.Read).AsTask(ct))
                    {
                        return await fileToStreamFrom.AsStreamForRead().ReadBytesAsync();
                    }
                }

                return await StorageFileExtensions.ProcessImage(ct, file, imageProperties, heightToShrinkTo, rotate);
        }

        private static async Task<byte[]> ProcessImage(CancellationToken ct, StorageFile file, ImageProperties imageProperties, uint heightToShrinkTo, bool rotate)
        {
            BitmapRotation rotation = BitmapRotation.None;
            
            // store width and height
            var width = imageProperties.Width;
            var height = imageProperties.Height;

            if (rotate) // If we should handle rotation
            {
                switch (imageProperties.Orientation)
                {
                    // A Rotate90 photo is corrected by rotating 270 degrees clockwise, and width
                    // and height are swapped because the upright image lies sideways relative to
                    // the stored pixels.
                    case PhotoOrientation.Rotate90:
                        rotation = BitmapRotation.Clockwise270Degrees;
                        width = imageProperties.Height;
                        height = imageProperties.Width;
                        break;

                    case PhotoOrientation.Rotate180:
                        rotation = BitmapRotation.Clockwise180Degrees;
                        break;

                    case PhotoOrientation.Rotate270:
                        rotation = BitmapRotation.Clockwise90Degrees;
                        width = imageProperties.Height;
                        height = imageProperties.Width;
                        break;
                }
            }

            // calculate width/height to shrink to
            if (heightToShrinkTo > 0 && height > heightToShrinkTo)
            {
                // scale calculation
                double factor = (double) heightToShrinkTo/height;
                // The width is scaled by the same ratio as the height. For example, an upright
                // size of 3000x4000 shrunk to height 1000 gives a factor of 0.25, so the result is
                // 750x1000; images at or below the target height keep their size.
                width = (uint) (factor*width);
                height = heightToShrinkTo;
            }

            // The decoder reads the file, and the encoder transcodes into memoryStream using the
            // decoder's own format.
            using (var stream = await file.OpenAsync(FileAccessMode.Read).AsTask(ct))
            using (var memoryStream = new InMemoryRandomAccessStream())
            {
                var decoder = await BitmapDecoder.CreateAsync(stream).AsTask(ct);
                var encoder = await BitmapEncoder.CreateForTranscodingAsync(memoryStream, decoder).AsTask(ct);

                if (rotate)
                {
                    encoder.BitmapTransform.Rotation = rotation;
                }

                if (heightToShrinkTo > 0)
                {
                    // scaling is applied before rotation, so sideways images take stored dimensions
                    bool sideways = rotation == BitmapRotation.Clockwise90Degrees || rotation == BitmapRotation.Clockwise270Degrees;
                    // Continuing the example, if the stored image is 4000x3000 and rotated, the
                    // scale is set to 1000x750 and the rotation then yields 750x1000. When no
                    // shrink was needed, the unchanged dimensions are written.
                    encoder.BitmapTransform.ScaledWidth = sideways ? height : width;
                    encoder.BitmapTransform.ScaledHeight = sideways ? width : height;
                }

                await encoder.FlushAsync();
                await memoryStream.FlushAsync().AsTask(ct);
                // The stream is rewound after encoding so that reading starts at the first encoded
                // byte rather than at the end.
                memoryStream.Seek(0);

                return await memoryStream.AsStreamForRead().ReadBytesAsync();
            }
        }
    }
}
