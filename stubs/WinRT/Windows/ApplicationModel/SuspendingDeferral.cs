// Part of the stand-in for the Windows Runtime.
using System;
using System.Threading;

namespace Windows.ApplicationModel
{
	public sealed class SuspendingDeferral
	{
		private SuspendingOperation _operation;

		internal SuspendingDeferral(SuspendingOperation operation)
		{
			_operation = operation;
		}

		public void Complete()
		{
			Interlocked.Exchange(ref _operation, null)?.Complete();
		}
	}
}
