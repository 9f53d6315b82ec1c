// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Controls.Primitives
{
	public delegate void RangeBaseValueChangedEventHandler(object sender, RangeBaseValueChangedEventArgs e);
}
