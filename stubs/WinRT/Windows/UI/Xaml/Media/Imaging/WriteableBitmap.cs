// Part of the stand-in for the Windows Runtime.
using System;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Storage.Streams;

namespace Windows.UI.Xaml.Media.Imaging
{
	/// <summary>A bitmap whose pixels (BGRA, 4 bytes each) are kept in PixelBuffer.</summary>
	public sealed class WriteableBitmap : BitmapSource
	{
		public WriteableBitmap(int pixelWidth, int pixelHeight)
		{
			PixelBuffer = new byte[Math.Max(0, pixelWidth) * Math.Max(0, pixelHeight) * 4].AsBuffer();
			SetValue(PixelWidthProperty, pixelWidth);
			SetValue(PixelHeightProperty, pixelHeight);
		}

		public IBuffer PixelBuffer { get; }
	}
}
