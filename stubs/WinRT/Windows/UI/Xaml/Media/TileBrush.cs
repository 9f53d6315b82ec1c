// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Media
{
	public class TileBrush : Brush
	{
		protected TileBrush()
		{
		}

		public Stretch Stretch { get; set; } = Stretch.Fill;
	}
}
