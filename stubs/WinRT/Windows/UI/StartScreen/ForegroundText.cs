// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.StartScreen
{
	public enum ForegroundText
	{
		Light = 1,
	}
}
