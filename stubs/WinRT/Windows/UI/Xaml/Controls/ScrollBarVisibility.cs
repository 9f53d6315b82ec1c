// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Controls
{
	public enum ScrollBarVisibility
	{
		Disabled = 0,
		Auto = 1,
		Visible = 3,
	}
}
