// Part of the stand-in for the Windows Runtime.
using System;
using Windows.UI.Core;

namespace Windows.UI.Xaml
{
	public delegate void WindowVisibilityChangedEventHandler(object sender, VisibilityChangedEventArgs e);
}
