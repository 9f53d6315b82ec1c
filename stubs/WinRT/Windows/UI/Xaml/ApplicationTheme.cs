// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml
{
	public enum ApplicationTheme
	{
		Light = 0,
		Dark = 1,
	}
}
