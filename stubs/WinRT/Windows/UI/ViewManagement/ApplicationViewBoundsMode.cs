// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.ViewManagement
{
	public enum ApplicationViewBoundsMode
	{
		UseVisible = 0,
		UseCoreWindow = 1,
	}
}
