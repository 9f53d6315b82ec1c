using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using ApplicationFramework.Entities;
using velneNex.Umbrella.Extensions;
using Windows.Storage.Streams;
using MicrosoftBitmapDecoder = Windows.Graphics.Imaging.BitmapDecoder;
using MicrosoftBitmapEncoder = Windows.Graphics.Imaging.BitmapEncoder;

namespace ApplicationFramework.Extensions
{
    /// <summary>
    /// Extension helpers that decode an image stream and re-encode it at a bounded size.
    /// </summary>
    public static class StreamExtensions
    {
        /// <summary>
        /// Gets the image height and width of a stream, shrinking the image until both fit within the given limits
        /// </summary>
        /// <param name="stream">The stream to get information of</param>
        /// <param name="ct">The cancellation token to stop request</param>
        /// <param name="heightToShrinkTo">The maximum height to resize the image to</param>
        /// <param name="widthToShrinkTo">The maximum width to resize the image to</param>
        /// <returns>The height and width of the image</returns>
        [SuppressMessage(
            "velnenex.Usage",
            "NV0023",
            Justification = "When the memory streams are disposed, no data is lost, we can keep it in the scope")]
        public static async Task<ImageInformation> GetImageInformation(this Stream stream, CancellationToken ct, uint heightToShrinkTo = default(uint), uint widthToShrinkTo = default(uint))
        {
            // The source stream is copied into memory first, so the decoder works on a
            // random-access copy.
            var streamCopyTask = stream.ToMemoryStream().AsRandomAccessStream();

            // Resize image
            var resizedStream = new InMemoryRandomAccessStream();
            try
            {
                var decoder = await MicrosoftBitmapDecoder.CreateAsync(streamCopyTask).AsTask(ct);
                var frame = await decoder.GetFrameAsync(0).AsTask(ct);
                uint newWidth = 0;
                uint newHeight = 0;

                // Example: a 2000 wide by 1000 high frame with both limits at 500 comes out 500
                // wide by 250 high.
                EnsureWithinSizeLimits(frame.PixelHeight, frame.PixelWidth, heightToShrinkTo, widthToShrinkTo, ref newWidth, ref newHeight);

                // Transcoding reuses the decoder's format and data, and only the scale set below
                // is applied.
                var encoder = await MicrosoftBitmapEncoder.CreateForTranscodingAsync(resizedStream, decoder).AsTask(ct);

                // Resize both the encoded picture and the resized one with the new height and width
                encoder.BitmapTransform.ScaledWidth = newWidth;
                encoder.BitmapTransform.ScaledHeight = newHeight;

                await encoder.FlushAsync();
                await resizedStream.FlushAsync().AsTask(ct);

                // For some reason, we have to copy the ressources in an array otherwise, the Height and Width are not coherent
                var resizedImageArray = await resizedStream.AsStreamForRead().ReadBytesAsync();

                // The returned height and width are the computed target sizes, not values read
                // back from the encoded bytes.
                return new ImageInformation(resizedImageArray, newHeight, newWidth);
            }
            finally
            {
                // The resized stream is disposed on every path, because its bytes are copied into
                // an array before returning.
                resizedStream.Dispose();
            }
        }

        /// <summary>
        /// Computes the target size while keeping the aspect ratio. A limit of zero means that side
        /// has no constraint.
        /// </summary>
        private static void EnsureWithinSizeLimits(uint currentHeight, uint currentWidth, uint heightToShrinkTo, uint widthToShrinkTo, ref uint newWidth, ref uint newHeight)
        {
            if ((heightToShrinkTo > 0 && currentHeight > heightToShrinkTo) || (widthToShrinkTo > 0 && currentWidth > widthToShrinkTo))
            {
                uint heightAccordingToWidths = 0;
                uint widthAccordingToHeights = 0;

                if (widthToShrinkTo > 0)
                {
                    // Scaled values are truncated toward zero by the cast to uint.
                    heightAccordingToWidths = (uint)((widthToShrinkTo / (double)(currentWidth)) * currentHeight);
                }

                if (heightToShrinkTo > 0)
                {
                    widthAccordingToHeights = (uint)((heightToShrinkTo / (double)(currentHeight)) * currentWidth);
                }

                // No width constraint
                if (widthToShrinkTo == 0)
                {
                    newWidth = widthAccordingToHeights;
                    newHeight = heightToShrinkTo;
                    return;
                }

                // No height constraint
                if (heightToShrinkTo == 0)
                {
                    newWidth = widthToShrinkTo;
                    newHeight = heightAccordingToWidths;
                    return;
                }

                // Both height and width define allowed maximum dimensions

                // Width to height scale factor is more restrictive - use it
                if (widthAccordingToHeights > widthToShrinkTo)
                {
                    newWidth = widthToShrinkTo;
                    newHeight = heightAccordingToWidths;
                    return;
                }

                // Height to width scale factor is more restrictive - use it
                newWidth = widthAccordingToHeights;
                newHeight = heightToShrinkTo;
                return;
            }

            // No scale is needed
            newHeight = currentHeight;
            newWidth = currentWidth;
        }
    }
}
