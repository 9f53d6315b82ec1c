// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.StartScreen
{
	[Flags]
	public enum TileOptions : uint
	{
		None = 0,
		ShowNameOnLogo = 1,
		ShowNameOnWideLogo = 2,
	}
}
