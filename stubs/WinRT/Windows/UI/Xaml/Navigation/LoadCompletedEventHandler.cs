// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Navigation
{
	public delegate void LoadCompletedEventHandler(object sender, NavigationEventArgs e);
}
