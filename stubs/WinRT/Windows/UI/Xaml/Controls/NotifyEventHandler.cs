// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Controls
{
	public delegate void NotifyEventHandler(object sender, NotifyEventArgs e);
}
