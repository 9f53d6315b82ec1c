// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI
{
	/// <summary>An ARGB colour.</summary>
	public struct Color
	{
		public byte A;
		public byte R;
		public byte G;
		public byte B;

		public static Color FromArgb(byte a, byte r, byte g, byte b) => new Color { A = a, R = r, G = g, B = b };

		public override bool Equals(object obj) => obj is Color c && c.A == A && c.R == R && c.G == G && c.B == B;

		public override int GetHashCode() => (A << 24) | (R << 16) | (G << 8) | B;

		public static bool operator ==(Color a, Color b) => a.Equals(b);

		public static bool operator !=(Color a, Color b) => !a.Equals(b);

		public override string ToString() => string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", A, R, G, B);
	}
}
