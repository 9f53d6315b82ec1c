// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Data
{
	public delegate void CurrentChangingEventHandler(object sender, CurrentChangingEventArgs e);
}
