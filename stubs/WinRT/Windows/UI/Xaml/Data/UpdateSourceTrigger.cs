// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Data
{
	public enum UpdateSourceTrigger
	{
		Default = 0,
		PropertyChanged = 1,
		Explicit = 2,
	}
}
