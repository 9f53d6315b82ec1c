// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Data
{
	public enum BindingMode
	{
		OneWay = 1,
		OneTime = 2,
		TwoWay = 3,
	}
}
