using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Extensions;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Extensions
{
	using Windows.UI.Xaml.Media.Imaging;
    
	/// <summary>
	/// Provides various extensions on the BitmapImage
	/// </summary>
    public static class BitmapImageExtensions
    {
        /// <summary>
        /// observe when the async image source failed or the BitmapCreateOptions Failed
        /// </summary>
        /// <returns>The image failed.</returns>
        /// <param name="bitmapImage">Bitmap image.</param>
        /// <param name="options">Options.</param>
        public static IObservable<Exception> ObserveImageFailed(this BitmapImage bitmapImage, FrameworkElementExtensions.UiEventSubscriptionsOptions options = FrameworkElementExtensions.UiEventSubscriptionsOptions.Default)
        {
            // ImageFailed events are turned into exceptions that carry only the platform's error
            // message, so callers can merge them into an error path.
            return FrameworkElementExtensions.FromEventPattern<ExceptionRoutedEventHandler, ExceptionRoutedEventArgs>(h => bitmapImage.ImageFailed += h, h => bitmapImage.ImageFailed -= h, bitmapImage, options)
                .Select(args => new Exception(args.EventArgs.ErrorMessage));
        }

        /// <summary>
        /// observe when the async image source is opened                
        /// </summary>
        /// <returns>The image opened.</returns>
        /// <param name="bitmapImage">Bitmap image.</param>
        /// <param name="options">Options.</param>
        public static IObservable<Unit> ObserveImageOpened(this BitmapImage bitmapImage, FrameworkElementExtensions.UiEventSubscriptionsOptions options = FrameworkElementExtensions.UiEventSubscriptionsOptions.Default)
        {
            // Each ImageOpened event becomes a Unit, so subscribers learn only that the image
            // opened, not the event arguments.
            return FrameworkElementExtensions.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(h => bitmapImage.ImageOpened += h, h => bitmapImage.ImageOpened -= h, bitmapImage, options).SelectUnit();
        }        
    }
}
