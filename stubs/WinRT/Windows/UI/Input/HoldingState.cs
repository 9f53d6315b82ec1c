// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Input
{
	public enum HoldingState
	{
		Started = 0,
		Completed = 1,
		Canceled = 2,
	}
}
