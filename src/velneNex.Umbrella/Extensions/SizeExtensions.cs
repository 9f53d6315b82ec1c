using System;
using Windows.Foundation;
using Windows.UI.Xaml;

namespace velneNex.Umbrella.Extensions
{
	/// <summary>
	/// Extensions on sizes and rectangles.
	/// </summary>
	public static class SizeExtensions
	{
		/// <summary>
		/// The largest difference, in pixels, between two dimensions that are still taken as the
		/// same (layout rounding makes exact comparisons fail).
		/// </summary>
		private const double DefaultTolerance = 0.5;

		/// <summary>
		/// Tells whether both dimensions differ by no more than the tolerance.
		/// </summary>
		public static bool IsSimilarTo(this Size size, Size other, double tolerance = DefaultTolerance)
		{
			return IsSimilar(size.Width, other.Width, tolerance)
				&& IsSimilar(size.Height, other.Height, tolerance);
		}

		/// <summary>
		/// Tells whether the position and both dimensions differ by no more than the tolerance.
		/// </summary>
		public static bool IsSimilarTo(this Rect rect, Rect other, double tolerance = DefaultTolerance)
		{
			return IsSimilar(rect.X, other.X, tolerance)
				&& IsSimilar(rect.Y, other.Y, tolerance)
				&& IsSimilar(rect.Width, other.Width, tolerance)
				&& IsSimilar(rect.Height, other.Height, tolerance);
		}

		/// <summary>
		/// Returns the size of the rectangle.
		/// </summary>
		public static Size ToSize(this Rect rect)
		{
			return new Size(rect.Width, rect.Height);
		}

		/// <summary>
		/// Returns the size left inside the margin (never negative).
		/// </summary>
		public static Size RemoveInnerMargin(this Size size, Thickness margin)
		{
			return new Size(
				Math.Max(0, size.Width - margin.Left - margin.Right),
				Math.Max(0, size.Height - margin.Top - margin.Bottom));
		}

		/// <summary>
		/// Returns the rectangle left inside the margin (never of negative size).
		/// </summary>
		public static Rect RemoveInnerMargin(this Rect rect, Thickness margin)
		{
			return new Rect(
				rect.X + margin.Left,
				rect.Y + margin.Top,
				Math.Max(0, rect.Width - margin.Left - margin.Right),
				Math.Max(0, rect.Height - margin.Top - margin.Bottom));
		}

		private static bool IsSimilar(double value, double other, double tolerance)
		{
			if (double.IsInfinity(value) || double.IsInfinity(other) || double.IsNaN(value) || double.IsNaN(other))
			{
				return value.Equals(other);
			}

			return Math.Abs(value - other) <= tolerance;
		}
	}
}
