// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Controls
{
	public enum ScrollMode
	{
		Disabled = 0,
		Enabled = 1,
		Auto = 2,
	}
}
