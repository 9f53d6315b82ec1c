// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Controls
{
	public enum SnapPointsType
	{
		None = 0,
		Optional = 1,
		Mandatory = 2,
		OptionalSingle = 3,
		MandatorySingle = 4,
	}
}
