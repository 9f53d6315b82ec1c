// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Controls
{
	public sealed class ScrollViewerViewChangingEventArgs
	{
		internal ScrollViewerViewChangingEventArgs(double horizontalOffset, double verticalOffset, float zoomFactor)
		{
			// NextView and FinalView are one view here; on the platform NextView can be a step
			// before FinalView.
			NextView = FinalView = new ScrollViewerView(horizontalOffset, verticalOffset, zoomFactor);
		}

		public ScrollViewerView NextView { get; }

		public ScrollViewerView FinalView { get; }
	}
}
