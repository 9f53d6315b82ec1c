// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Input
{
	public delegate void ManipulationStartingEventHandler(object sender, ManipulationStartingRoutedEventArgs e);
}
