// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Core
{
	public enum CoreProcessEventsOption
	{
		ProcessOneAndAllPending = 0,
		ProcessOneIfPresent = 1,
		ProcessUntilQuit = 2,
		ProcessAllIfPresent = 3,
	}
}
