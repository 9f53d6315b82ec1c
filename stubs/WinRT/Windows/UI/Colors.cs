// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI
{
	/// <summary>
	/// Windows.UI.Colors defines many more named colours; only eight of them are present here.
	/// </summary>
	public static class Colors
	{
		public static Color Transparent => Color.FromArgb(0x00, 0xFF, 0xFF, 0xFF);
		public static Color Black => Color.FromArgb(0xFF, 0x00, 0x00, 0x00);
		public static Color White => Color.FromArgb(0xFF, 0xFF, 0xFF, 0xFF);
		public static Color Red => Color.FromArgb(0xFF, 0xFF, 0x00, 0x00);
		public static Color Magenta => Color.FromArgb(0xFF, 0xFF, 0x00, 0xFF);
		public static Color DarkMagenta => Color.FromArgb(0xFF, 0x8B, 0x00, 0x8B);
		public static Color DeepPink => Color.FromArgb(0xFF, 0xFF, 0x14, 0x93);
		public static Color DodgerBlue => Color.FromArgb(0xFF, 0x1E, 0x90, 0xFF);
	}
}
