// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Core
{
	public enum CoreProcessEventsOption
	{
		ProcessOneAndAllPending = 0,
		ProcessOneIfPresent = 1,
	}
}
