// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Text
{
	[Flags]
	public enum TextSetOptions : uint
	{
		None = 0,
		UnicodeBidi = 1,
		Unlink = 8,
		Unhide = 16,
		CheckTextLimit = 32,
		FormatRtf = 8192,
		ApplyRtfDocumentDefaults = 16384,
	}
}
