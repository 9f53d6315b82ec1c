// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Core
{
	public sealed class WindowActivatedEventArgs
	{
		internal WindowActivatedEventArgs(CoreWindowActivationState windowActivationState)
		{
			WindowActivationState = windowActivationState;
		}

		public CoreWindowActivationState WindowActivationState { get; }

		public bool Handled { get; set; }
	}
}
