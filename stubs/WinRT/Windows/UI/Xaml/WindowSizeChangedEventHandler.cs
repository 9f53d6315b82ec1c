// Part of the stand-in for the Windows Runtime.
using System;
using Windows.UI.Core;

namespace Windows.UI.Xaml
{
	public delegate void WindowSizeChangedEventHandler(object sender, WindowSizeChangedEventArgs e);
}
