// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.ApplicationModel
{
	public sealed class SuspendingEventArgs
	{
		internal SuspendingEventArgs(SuspendingOperation operation)
		{
			SuspendingOperation = operation;
		}

		public SuspendingOperation SuspendingOperation { get; }
	}
}
