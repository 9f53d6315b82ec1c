// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Input
{
	public delegate void KeyEventHandler(object sender, KeyRoutedEventArgs e);
}
