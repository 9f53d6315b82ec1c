// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml
{
	public delegate void BindingFailedEventHandler(object sender, BindingFailedEventArgs e);
}
