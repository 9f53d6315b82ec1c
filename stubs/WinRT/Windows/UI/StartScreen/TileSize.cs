// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.StartScreen
{
	public enum TileSize
	{
		Default = 0,
		Square30x30 = 1,
		Square70x70 = 2,
		Square150x150 = 3,
		Wide310x150 = 4,
		Square310x310 = 5,
		Square71x71 = 6,
	}
}
