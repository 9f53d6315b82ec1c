// Part of the stand-in for the Windows Runtime.
using System;
using System.Globalization;

namespace Windows.Foundation
{
	/// <summary>A width and a height; <see cref="Empty"/> has negative infinite sides.</summary>
	public struct Size : IEquatable<Size>
	{
		/// <summary>
		/// Width and height stay doubles here, keeping full precision; the platform's Size stores
		/// them as floats, so a set value can read back rounded.
		/// </summary>
		private double _width;
		private double _height;

		public Size(double width, double height)
		{
			if (width < 0) throw new ArgumentException("Width must not be negative.", nameof(width));
			if (height < 0) throw new ArgumentException("Height must not be negative.", nameof(height));
			_width = width;
			_height = height;
		}

		public static Size Empty => new Size { _width = double.NegativeInfinity, _height = double.NegativeInfinity };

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

		public bool IsEmpty => _width < 0;

		public bool Equals(Size other) => _width.Equals(other._width) && _height.Equals(other._height);
		public override bool Equals(object obj) => obj is Size s && Equals(s);
		public override int GetHashCode() => HashCode.Combine(_width, _height);
		public static bool operator ==(Size a, Size b) => a.Equals(b);
		public static bool operator !=(Size a, Size b) => !a.Equals(b);
		public override string ToString() => IsEmpty ? "Empty" : string.Format(CultureInfo.InvariantCulture, "{0},{1}", _width, _height);
	}
}
