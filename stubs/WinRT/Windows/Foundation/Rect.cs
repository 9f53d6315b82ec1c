// Part of the stand-in for the Windows Runtime.
using System;
using System.Globalization;

namespace Windows.Foundation
{
	/// <summary>A rectangle: position and size; <see cref="Empty"/> has no position and negative infinite sides.</summary>
	public struct Rect : IEquatable<Rect>
	{
		/// <summary>
		/// These fields are doubles, so every value keeps full precision; the platform's Rect
		/// stores each side and position as a float and rounds what is set.
		/// </summary>
		private double _x;
		private double _y;
		private double _width;
		private double _height;

		public Rect(double x, double y, double width, double height)
		{
			if (width < 0) throw new ArgumentException("Width must not be negative.", nameof(width));
			if (height < 0) throw new ArgumentException("Height must not be negative.", nameof(height));
			_x = x;
			_y = y;
			_width = width;
			_height = height;
		}

		public Rect(Point point1, Point point2)
		{
			_x = Math.Min(point1.X, point2.X);
			_y = Math.Min(point1.Y, point2.Y);
			_width = Math.Abs(point2.X - point1.X);
			_height = Math.Abs(point2.Y - point1.Y);
		}

		public Rect(Point location, Size size)
		{
			if (size.IsEmpty)
			{
				this = Empty;
			}
			else
			{
				_x = location.X;
				_y = location.Y;
				_width = size.Width;
				_height = size.Height;
			}
		}

		public static Rect Empty => new Rect
		{
			_x = double.PositiveInfinity,
			_y = double.PositiveInfinity,
			_width = double.NegativeInfinity,
			_height = double.NegativeInfinity,
		};

		public double X { get => _x; set => _x = value; }
		public double Y { get => _y; set => _y = value; }

		public double Width
		{
			get => _width;
			set
			{
				if (value < 0) throw new ArgumentException("Width must not be negative.", nameof(value));
				_width = value;
			}
		}

		public double Height
		{
			get => _height;
			set
			{
				if (value < 0) throw new ArgumentException("Height must not be negative.", nameof(value));
				_height = value;
			}
		}

		public double Left => _x;
		public double Top => _y;
		public double Right => IsEmpty ? double.NegativeInfinity : _x + _width;
		public double Bottom => IsEmpty ? double.NegativeInfinity : _y + _height;
		public bool IsEmpty => _width < 0;

		public bool Contains(Point point)
			=> !IsEmpty && point.X >= _x && point.X <= _x + _width && point.Y >= _y && point.Y <= _y + _height;

		public void Intersect(Rect rect)
		{
			if (IsEmpty || rect.IsEmpty)
			{
				this = Empty;
				return;
			}
			var left = Math.Max(_x, rect._x);
			var top = Math.Max(_y, rect._y);
			var right = Math.Min(_x + _width, rect._x + rect._width);
			var bottom = Math.Min(_y + _height, rect._y + rect._height);
			if (right < left || bottom < top)
			{
				this = Empty;
				return;
			}
			_x = left;
			_y = top;
			_width = right - left;
			_height = bottom - top;
		}

		public bool Equals(Rect other)
			=> _x.Equals(other._x) && _y.Equals(other._y) && _width.Equals(other._width) && _height.Equals(other._height);
		public override bool Equals(object obj) => obj is Rect r && Equals(r);
		public override int GetHashCode() => HashCode.Combine(_x, _y, _width, _height);
		public static bool operator ==(Rect a, Rect b) => a.Equals(b);
		public static bool operator !=(Rect a, Rect b) => !a.Equals(b);
		/// <summary>
		/// This always formats with the invariant culture and a comma, unlike the platform's Rect,
		/// which formats with the current culture and its list separator.
		/// </summary>
		public override string ToString()
			=> IsEmpty ? "Empty" : string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", _x, _y, _width, _height);
	}
}
