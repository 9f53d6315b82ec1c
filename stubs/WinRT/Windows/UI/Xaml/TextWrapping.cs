// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml
{
	public enum TextWrapping
	{
		NoWrap = 1,
		Wrap = 2,
	}
}
