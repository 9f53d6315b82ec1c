// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Text
{
	[Flags]
	public enum TextSetOptions : uint
	{
		None = 0,
		FormatRtf = 8192,
	}
}
