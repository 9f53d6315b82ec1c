// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation;

namespace Windows.UI.Xaml.Input
{
	/// <summary>Turns a position in window coordinates into one relative to an element.</summary>
	internal static class PointerPositions
	{
		public static Point Relative(Point windowPosition, UIElement relativeTo)
		{
			if (relativeTo == null) return windowPosition;
			var origin = relativeTo.TransformToVisual(null).TransformPoint(new Point());
			return new Point(windowPosition.X - origin.X, windowPosition.Y - origin.Y);
		}
	}
}
