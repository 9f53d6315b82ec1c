using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Storage.Streams;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media.Imaging;
using velneNex.Umbrella.Views.Extensions;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Extensions;

namespace velneNex.Umbrella.Views.Extensions
{
	#if WINDOWS_PHONE_APP
	using Windows.Graphics.Imaging;
	using Windows.Foundation;
	#endif
    
    /// <summary>
    /// Provides various extensions on Image.
    /// </summary>    
    public static class ImageExtensions
    {
        /// <summary>
        /// Observes the async sources and BitmapCreateOptions.
        /// </summary>
        /// <returns>
        /// The observable.
        /// </returns>
        /// <param name='image'>
        /// Image.
        /// </param>
        /// <param name='imageUri'>
        /// Uri to image.
        /// </param>
        /// <param name="createOptions">
        /// Create options.
        /// </param>
        /// <param name="decodeSize">
        /// Decode size.
        /// </param>
		public static IAsyncValue<Unit> ObserveImageLoaded(this Image image, Uri imageUri, BitmapCreateOptions createOptions, Size decodeSize = default(Size))
        {
            return AsyncValue.Defer(() => image.ObserveImageLoaded(new BitmapImage(imageUri).Configure(createOptions, decodeSize)))           
                .SubscribeOn(image.GetScheduler().NoRequeue(Presentation.Extensions.DispatcherPriority.Normal));
        }

        /// <summary>
        /// Observes the async sources and BitmapCreateOptions via IImageProcessing.
        /// </summary>
        /// <returns>
        /// The observable.
        /// </returns>
        /// <param name='image'>
        /// Image.
        /// </param>
        /// <param name='imageUri'>
        /// Uri to image.
        /// </param>
        /// <param name="createOptions">
        /// Create options.
        /// </param>
        /// <param name='imageProcessing'>
        /// Image processing.
        /// </param>
        /// <param name='dispatcherScheduler'>
        /// Dispatcher scheduler.
        /// </param>
        /// <param name="decodeSize">
        /// Decode size.
        /// </param>
        #if WINDOWS_PHONE_APP
		public static IAsyncValue<Unit> ObserveImageLoaded(this Image image, Uri imageUri, BitmapCreateOptions createOptions, Contracts.IImageProcessing imageProcessing, IScheduler dispatcherScheduler, Size decodeSize = default(Size))
        {
            return AsyncValue.FromTask(async ct =>
            {
                using (var stream = await imageUri.GetRandomAccessStream())
                {
                    var decoder = default(BitmapDecoder);
                    var pixels = default(byte[]);
                    decoder = await BitmapDecoder.CreateAsync(stream).AsTask(ct);
                    
                    //Apply our image processing capabilities to alter UI pixels as we need
                    var pixelData = await decoder.GetPixelDataAsync(
                        BitmapPixelFormat.Bgra8,
                        BitmapAlphaMode.Straight,
                        new BitmapTransform(),
                        ExifOrientationMode.RespectExifOrientation,
                        ColorManagementMode.ColorManageToSRgb)
                        .AsTask(ct);

                    pixels = await imageProcessing.ProcessPixels(pixelData.DetachPixelData(), decoder.PixelWidth, decoder.PixelHeight).FirstAsync(ct);

                    //We need to update our image control on the UI thread                    
                    await dispatcherScheduler.Run(async (ct2) =>
                    {
                        var writeableBitmap = new WriteableBitmap((int)decoder.PixelWidth, (int)decoder.PixelHeight);

                        using (var initialBufferStream = writeableBitmap.PixelBuffer.AsStream())
                        {
                            initialBufferStream.Write(pixels, 0, pixels.Length);
                        }

                        image.Source = writeableBitmap;
                    }, ct);
                }
            }, Schedulers.Default);
        }

        /// <summary>
        /// Gets a stream from a Uri asynchronously.
        /// </summary>
        /// <returns>The random access stream.</returns>
        /// <param name="uri">URI.</param>
        public static IAsyncValue<IRandomAccessStreamWithContentType> GetRandomAccessStream(this Uri uri)
        {
            return Windows.Storage.Streams.RandomAccessStreamReference.CreateFromUri(uri).OpenReadAsyncValue();
        }

        /// <summary>
        /// IAsyncValue extension for OpenReadAsync.
        /// </summary>
        /// <returns>The read async value.</returns>
        /// <param name="streamRef">Stream reference.</param>
        public static IAsyncValue<IRandomAccessStreamWithContentType> OpenReadAsyncValue(this RandomAccessStreamReference streamRef)
        {
            return streamRef.OpenReadAsync().AsAsyncValue();
        }

        /// <summary>
        /// Observes a Stream
        /// </summary>
        /// <returns>The image loaded.</returns>
        /// <param name="image">Image.</param>
        /// <param name="stream">Stream.</param>
        /// <param name="createOptions">Create options.</param>
        /// <param name="decodeSize">Decode size.</param>
        public static IAsyncValue<Unit> ObserveImageLoaded(this Image image, IRandomAccessStream stream, BitmapCreateOptions createOptions, Size decodeSize = default(Size))
        {
            var scheduler = image.GetScheduler().NoRequeue(Presentation.Extensions.DispatcherPriority.Normal);
            return AsyncValue.FromTask(async (ct) =>
            {
                var bitmapImage = new BitmapImage();
                bitmapImage.Configure(createOptions, decodeSize);

                await bitmapImage.SetSourceAsync(stream);

                image.Source = bitmapImage;
            }, scheduler, scheduler);
        }
        #endif

        /// <summary>
        /// Observes the image loaded.
        /// </summary>
        /// <returns>Unit.</returns>
        /// <param name="image">Image.</param>
        /// <param name="bitmapImage">Bitmap image.</param>
        public static IAsyncValue<Unit> ObserveImageLoaded(this Image image, BitmapImage bitmapImage)
        {
            var bitmapImageFailed = bitmapImage.ObserveImageFailed();
            return
                bitmapImage.ObserveImageOpened().MergeException(bitmapImageFailed).DoOnSubscribe(() =>
                {
                    image.Source = bitmapImage;
                }).AsAsyncValue();
        }

        /// <summary>
        /// Configure the specified bitmapImage and decodeSize.
        /// </summary>
        /// <returns>BitmapImage.</returns>
        /// <param name="bitmapImage">Bitmap image.</param>
        /// <param name="createOptions">Create options.</param>
        /// <param name="decodeSize">Decode size.</param>
        private static BitmapImage Configure(this BitmapImage bitmapImage, BitmapCreateOptions createOptions, Size decodeSize = default(Size))
        {
            // Configure image decoder
            bitmapImage.CreateOptions = createOptions;

            if (decodeSize.Height > decodeSize.Width)
            {
                // We care more about height so use it
                bitmapImage.DecodePixelHeight = (int)decodeSize.Height;
            }
            else
            {
                // We care more about width so use it
                bitmapImage.DecodePixelWidth = (int)decodeSize.Width;
            }
            return bitmapImage;
        }
    }
}
