// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Controls
{
	public enum ListViewReorderMode
	{
		Disabled = 0,
		Enabled = 1,
	}
}
