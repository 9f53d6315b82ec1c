// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation;

namespace Windows.UI.Xaml.Controls
{
	public sealed class SemanticZoomLocation
	{
		public SemanticZoomLocation()
		{
		}

		public object Item { get; set; }
	}
}
