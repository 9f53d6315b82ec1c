// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Data
{
	public enum RelativeSourceMode
	{
		None = 0,
		TemplatedParent = 1,
		Self = 2,
	}
}
