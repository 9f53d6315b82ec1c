// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Navigation
{
	public delegate void NavigationFailedEventHandler(object sender, NavigationFailedEventArgs e);
}
