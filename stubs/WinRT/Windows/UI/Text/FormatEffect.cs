// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Text
{
	public enum FormatEffect
	{
		Off = 0,
		On = 1,
		Toggle = 2,
		Undefined = 3,
	}
}
