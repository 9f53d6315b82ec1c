// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Text
{
	public enum UnderlineType
	{
		None = 1,
		Single = 2,
		Words = 3,
		Double = 4,
	}
}
