// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Core
{
	public enum CoreWindowActivationState
	{
		CodeActivated = 0,
	}
}
