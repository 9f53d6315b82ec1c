// Part of the stand-in for the Windows Runtime.
using System;
using System.Globalization;

namespace Windows.Foundation
{
	/// <summary>A point in two-dimensional space.</summary>
	public struct Point : IEquatable<Point>
	{
		public Point(double x, double y)
		{
			X = x;
			Y = y;
		}

		/// <summary>
		/// X and Y are doubles here; the platform's Point stores them as floats and rounds them.
		/// </summary>
		public double X { get; set; }
		public double Y { get; set; }

		public bool Equals(Point other) => X.Equals(other.X) && Y.Equals(other.Y);
		public override bool Equals(object obj) => obj is Point p && Equals(p);
		public override int GetHashCode() => HashCode.Combine(X, Y);
		public static bool operator ==(Point a, Point b) => a.Equals(b);
		public static bool operator !=(Point a, Point b) => !a.Equals(b);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{0},{1}", X, Y);
	}
}
