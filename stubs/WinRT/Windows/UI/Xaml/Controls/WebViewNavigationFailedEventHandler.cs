// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Controls
{
	public delegate void WebViewNavigationFailedEventHandler(object sender, WebViewNavigationFailedEventArgs e);
}
