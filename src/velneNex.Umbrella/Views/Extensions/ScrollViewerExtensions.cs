using System;
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Extensions
{
	/// <summary>
	/// Extensions to <see cref="ScrollViewer"/>.
	/// </summary>
	public static class ScrollViewerExtensions
	{
		/// <summary>
		/// Scrolls back to the start (top left, no zoom), without animation. Call it on the
		/// dispatcher of the scroll viewer.
		/// </summary>
		public static Task ResetScroll(this ScrollViewer scrollViewer, CancellationToken ct)
		{
			ct.ThrowIfCancellationRequested();

			scrollViewer.ChangeView(0, 0, 1f, true);

			return Task.CompletedTask;
		}

		/// <summary>
		/// Scrolls the least that brings <paramref name="element"/>, a descendant of the scroll viewer,
		/// into its viewport (<see cref="BringIntoViewMode.ClosestEdge"/>): an element above or left of
		/// the viewport lands on its top or left edge, one below or right of it on its bottom or right
		/// edge (its top or left edge if it is larger than the viewport); an element already in view
		/// does not move. The offsets shift the element's bounds before this is worked out. Call it on the
		/// dispatcher of the scroll viewer.
		/// </summary>
		public static void ScrollIntoView(this ScrollViewer scrollViewer, FrameworkElement element, double horizontalOffset = 0, double verticalOffset = 0)
		{
			// The position relative to the scroll viewer is relative to its viewport, so the
			// current offsets are added to get the position in the content.
			var position = element.TransformToVisual(scrollViewer).TransformPoint(new Point(0, 0));

			var horizontal = GetOffsetToShow(
				scrollViewer.HorizontalOffset,
				scrollViewer.ViewportWidth,
				scrollViewer.HorizontalOffset + position.X + horizontalOffset,
				element.ActualWidth);

			var vertical = GetOffsetToShow(
				scrollViewer.VerticalOffset,
				scrollViewer.ViewportHeight,
				scrollViewer.VerticalOffset + position.Y + verticalOffset,
				element.ActualHeight);

			if (horizontal.HasValue || vertical.HasValue)
			{
				scrollViewer.ChangeView(horizontal, vertical, null);
			}
		}

		/// <summary>
		/// The new offset along one axis, or null when the span from <paramref name="start"/> to
		/// start + <paramref name="length"/> is already in the viewport.
		/// </summary>
		private static double? GetOffsetToShow(double offset, double viewport, double start, double length)
		{
			if (start < offset)
			{
				return start;
			}

			var end = start + length;
			if (end > offset + viewport)
			{
				return Math.Min(start, end - viewport);
			}

			return null;
		}
	}
}
