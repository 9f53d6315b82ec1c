// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Core
{
	public sealed class IdleDispatchedHandlerArgs
	{
		private readonly CoreDispatcher _dispatcher;

		internal IdleDispatchedHandlerArgs(CoreDispatcher dispatcher)
		{
			_dispatcher = dispatcher;
		}

		/// <summary>True while no other work waits on the dispatcher.</summary>
		public bool IsDispatcherIdle => !_dispatcher.HasPendingWork;
	}
}
