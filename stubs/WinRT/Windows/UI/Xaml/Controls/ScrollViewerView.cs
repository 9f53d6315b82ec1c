// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Controls
{
	public sealed class ScrollViewerView
	{
		internal ScrollViewerView(double horizontalOffset, double verticalOffset, float zoomFactor)
		{
			HorizontalOffset = horizontalOffset;
			VerticalOffset = verticalOffset;
			ZoomFactor = zoomFactor;
		}

		public double HorizontalOffset { get; }

		public double VerticalOffset { get; }

		public float ZoomFactor { get; }
	}
}
