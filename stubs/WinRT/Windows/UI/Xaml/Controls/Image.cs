// Part of the stand-in for the Windows Runtime.
using System;
using System.Linq;
using Windows.Foundation;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;

namespace Windows.UI.Xaml.Controls
{
	/// <summary>Shows an image; its size comes from the source's pixel size and Stretch.</summary>
	public sealed class Image : FrameworkElement
	{
		public Image()
		{
		}

		public static DependencyProperty SourceProperty { get; } = DependencyProperty.Register("Source", typeof(ImageSource), typeof(Image), new PropertyMetadata(null, OnSourceChanged));
		public static DependencyProperty StretchProperty { get; } = DependencyProperty.Register("Stretch", typeof(Stretch), typeof(Image), new PropertyMetadata(Stretch.Uniform));

		public ImageSource Source { get => (ImageSource)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
		public Stretch Stretch { get => (Stretch)GetValue(StretchProperty); set => SetValue(StretchProperty, value); }

		public event RoutedEventHandler ImageOpened;

		public event ExceptionRoutedEventHandler ImageFailed;

		protected override Size MeasureOverride(Size availableSize)
		{
			// Any source that is not a BitmapSource measures as zero here, although the Windows
			// Runtime Image also sizes itself from an SvgImageSource.
			if (!(Source is BitmapSource bitmap) || bitmap.PixelWidth == 0 || bitmap.PixelHeight == 0) return new Size(0, 0);
			double width = bitmap.PixelWidth, height = bitmap.PixelHeight;
			if (Stretch == Stretch.None) return new Size(width, height);
			var scaleX = double.IsInfinity(availableSize.Width) ? double.PositiveInfinity : availableSize.Width / width;
			var scaleY = double.IsInfinity(availableSize.Height) ? double.PositiveInfinity : availableSize.Height / height;
			if (double.IsInfinity(scaleX) && double.IsInfinity(scaleY)) return new Size(width, height);
			double scale;
			switch (Stretch)
			{
				case Stretch.UniformToFill: scale = double.IsInfinity(scaleX) ? scaleY : double.IsInfinity(scaleY) ? scaleX : Math.Max(scaleX, scaleY); break;
				case Stretch.Fill: return new Size(double.IsInfinity(scaleX) ? width : availableSize.Width, double.IsInfinity(scaleY) ? height : availableSize.Height);
				default: scale = Math.Min(scaleX, scaleY); break;
			}
			return new Size(width * scale, height * scale);
		}

		private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var image = (Image)d;
			if (e.OldValue is BitmapImage oldBitmap)
			{
				oldBitmap.ImageOpened -= image.OnBitmapOpened;
				oldBitmap.ImageFailed -= image.OnBitmapFailed;
			}
			if (e.NewValue is BitmapImage bitmap)
			{
				bitmap.ImageOpened += image.OnBitmapOpened;
				bitmap.ImageFailed += image.OnBitmapFailed;
			}
			Window.ScheduleLayout(image);
		}

		private void OnBitmapOpened(object sender, RoutedEventArgs e)
		{
			Window.ScheduleLayout(this);
			ImageOpened?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
		}

		private void OnBitmapFailed(object sender, ExceptionRoutedEventArgs e) => ImageFailed?.Invoke(this, new ExceptionRoutedEventArgs(e.ErrorMessage) { OriginalSource = this });
	}
}
