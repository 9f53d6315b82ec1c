// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml
{
	public delegate void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e);
}
