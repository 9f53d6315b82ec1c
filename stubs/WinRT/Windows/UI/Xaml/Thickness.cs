// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml
{
	public struct Thickness
	{
		public Thickness(double uniformLength)
		{
			Left = Top = Right = Bottom = uniformLength;
		}

		public Thickness(double left, double top, double right, double bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		public double Left { get; set; }

		public double Top { get; set; }

		public double Right { get; set; }

		public double Bottom { get; set; }

		public override bool Equals(object obj) => obj is Thickness t && t.Left == Left && t.Top == Top && t.Right == Right && t.Bottom == Bottom;

		public override int GetHashCode() => HashCode.Combine(Left, Top, Right, Bottom);

		public static bool operator ==(Thickness a, Thickness b) => a.Equals(b);

		public static bool operator !=(Thickness a, Thickness b) => !a.Equals(b);

		public override string ToString() => Left + "," + Top + "," + Right + "," + Bottom;
	}
}
