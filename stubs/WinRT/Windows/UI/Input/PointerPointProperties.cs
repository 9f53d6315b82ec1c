// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Input
{
	public sealed class PointerPointProperties
	{
		internal PointerPointProperties()
		{
		}

		public bool IsRightButtonPressed { get; internal set; }
	}
}
