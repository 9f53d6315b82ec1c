// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Navigation
{
	public enum NavigationMode
	{
		New = 0,
		Back = 1,
		Forward = 2,
		Refresh = 3,
	}
}
