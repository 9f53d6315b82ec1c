// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Popups
{
	public enum Placement
	{
		Default = 0,
		Above = 1,
		Below = 2,
		Left = 3,
		Right = 4,
	}
}
