// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.ApplicationModel.Activation
{
	public enum ApplicationExecutionState
	{
		NotRunning = 0,
		Running = 1,
		Suspended = 2,
		Terminated = 3,
	}
}
