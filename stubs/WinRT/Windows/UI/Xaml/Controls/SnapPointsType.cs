// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Controls
{
	public enum SnapPointsType
	{
		None = 0,
		Optional = 1,
	}
}
