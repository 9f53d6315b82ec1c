// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml
{
	public delegate void DependencyPropertyChangedEventHandler(object sender, DependencyPropertyChangedEventArgs e);
}
