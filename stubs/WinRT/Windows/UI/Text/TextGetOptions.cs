// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Text
{
	[Flags]
	public enum TextGetOptions : uint
	{
		None = 0,
		NoHidden = 32,
		FormatRtf = 8192,
	}
}
