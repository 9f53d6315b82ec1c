using System;
using Windows.Foundation;
using Windows.UI.Xaml;

namespace velneNex.Umbrella.Extensions
{
	/// <summary>
	/// Helpers for sizes and rectangles of the layout.
	/// </summary>
	public static class SizeExtensions
	{
		/// <summary>
		/// The difference under which two lengths of the layout are taken as the same.
		/// </summary>
		private const double DefaultTolerance = 0.1;

		public static bool IsSimilarTo(this Size size, Size other, double tolerance = DefaultTolerance)
		{
			return AreSimilar(size.Width, other.Width, tolerance)
				&& AreSimilar(size.Height, other.Height, tolerance);
		}

		public static bool IsSimilarTo(this Rect rect, Rect other, double tolerance = DefaultTolerance)
		{
			return AreSimilar(rect.X, other.X, tolerance)
				&& AreSimilar(rect.Y, other.Y, tolerance)
				&& AreSimilar(rect.Width, other.Width, tolerance)
				&& AreSimilar(rect.Height, other.Height, tolerance);
		}

		/// <summary>
		/// The size left inside the given margin (never negative).
		/// </summary>
		public static Size RemoveInnerMargin(this Size size, Thickness margin)
		{
			return new Size(
				Math.Max(0, size.Width - margin.Left - margin.Right),
				Math.Max(0, size.Height - margin.Top - margin.Bottom));
		}

		/// <summary>
		/// The rectangle left inside the given margin (never of negative size).
		/// </summary>
		public static Rect RemoveInnerMargin(this Rect rect, Thickness margin)
		{
			return new Rect(
				rect.X + margin.Left,
				rect.Y + margin.Top,
				Math.Max(0, rect.Width - margin.Left - margin.Right),
				Math.Max(0, rect.Height - margin.Top - margin.Bottom));
		}

		public static Size ToSize(this Rect rect)
		{
			return new Size(rect.Width, rect.Height);
		}

		private static bool AreSimilar(double a, double b, double tolerance)
		{
			// Covers the infinite and NaN lengths the layout uses for "no constraint".
			if (a.Equals(b))
			{
				return true;
			}

			return Math.Abs(a - b) <= tolerance;
		}
	}
}
