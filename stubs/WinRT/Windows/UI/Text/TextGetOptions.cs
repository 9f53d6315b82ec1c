// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Text
{
	[Flags]
	public enum TextGetOptions : uint
	{
		None = 0,
		AdjustCrlf = 1,
		UseCrlf = 2,
		UseObjectText = 4,
		AllowFinalEop = 8,
		NoHidden = 32,
		IncludeNumbering = 64,
		FormatRtf = 8192,
	}
}
