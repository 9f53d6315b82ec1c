// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation;

namespace Windows.UI.Xaml.Media
{
	/// <summary>Maps points and rectangles from one element's coordinates to another's.</summary>
	public class GeneralTransform : DependencyObject
	{
		protected GeneralTransform()
		{
		}

		public Point TransformPoint(Point point)
		{
			return TryTransformCore(point, out var result) ? result : point;
		}

		public Rect TransformBounds(Rect rect) => TransformBoundsCore(rect);

		protected virtual bool TryTransformCore(Point inPoint, out Point outPoint)
		{
			outPoint = inPoint;
			return true;
		}

		protected virtual Rect TransformBoundsCore(Rect rect)
		{
			if (rect.IsEmpty) return rect;
			var a = TransformPoint(new Point(rect.Left, rect.Top));
			var b = TransformPoint(new Point(rect.Right, rect.Bottom));
			return new Rect(a, b);
		}
	}
}
