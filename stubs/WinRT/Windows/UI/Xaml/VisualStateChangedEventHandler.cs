// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml
{
	public delegate void VisualStateChangedEventHandler(object sender, VisualStateChangedEventArgs e);
}
