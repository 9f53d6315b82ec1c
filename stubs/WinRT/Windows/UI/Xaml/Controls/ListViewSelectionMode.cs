// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Controls
{
	public enum ListViewSelectionMode
	{
		None = 0,
		Single = 1,
	}
}
