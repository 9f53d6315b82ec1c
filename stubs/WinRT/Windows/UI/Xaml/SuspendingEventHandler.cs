// Part of the stand-in for the Windows Runtime.
using System;
using Windows.ApplicationModel;

namespace Windows.UI.Xaml
{
	public delegate void SuspendingEventHandler(object sender, SuspendingEventArgs e);
}
