// Part of the stand-in for the Windows Runtime.
using System;
using System.Linq;
using Windows.Foundation;

namespace Windows.UI.Xaml
{
	public static class RectHelper
	{
		public static bool Contains(Rect target, Point point) => target.Contains(point);

		public static Rect Intersect(Rect target, Rect rect)
		{
			target.Intersect(rect);
			return target;
		}

		public static Rect Empty => Rect.Empty;
	}
}
