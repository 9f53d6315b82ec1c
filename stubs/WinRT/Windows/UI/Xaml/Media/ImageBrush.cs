// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Media
{
	public sealed class ImageBrush : TileBrush
	{
		public ImageBrush()
		{
		}

		public ImageSource ImageSource { get; set; }
	}
}
