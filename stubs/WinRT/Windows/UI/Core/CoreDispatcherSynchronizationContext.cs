// Part of the stand-in for the Windows Runtime.
using System;
using System.Threading;

namespace Windows.UI.Core
{
	/// <summary>Posts continuations (await, Rx, async void) back onto a <see cref="CoreDispatcher"/>.</summary>
	internal sealed class CoreDispatcherSynchronizationContext : SynchronizationContext
	{
		private readonly CoreDispatcher _dispatcher;

		public CoreDispatcherSynchronizationContext(CoreDispatcher dispatcher)
		{
			_dispatcher = dispatcher;
		}

		public override void Post(SendOrPostCallback d, object state) => _dispatcher.Post(CoreDispatcherPriority.Normal, () => d(state));

		public override void Send(SendOrPostCallback d, object state) => _dispatcher.Invoke(() => d(state));

		public override SynchronizationContext CreateCopy() => new CoreDispatcherSynchronizationContext(_dispatcher);
	}
}
