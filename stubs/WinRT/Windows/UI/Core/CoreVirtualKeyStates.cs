// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Core
{
	[Flags]
	public enum CoreVirtualKeyStates
	{
		None = 0,
		Down = 1,
	}
}
