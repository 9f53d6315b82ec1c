// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml
{
	public enum Visibility
	{
		Visible = 0,
		Collapsed = 1,
	}
}
