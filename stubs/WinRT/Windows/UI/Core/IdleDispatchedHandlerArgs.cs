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
	}
}
