// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Core
{
	public enum CoreDispatcherPriority
	{
		Idle = -2,
		Low = -1,
		Normal = 0,
		High = 1,
	}
}
