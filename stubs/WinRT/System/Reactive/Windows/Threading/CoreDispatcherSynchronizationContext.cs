// Part of the stand-in for the Windows Runtime.
using System;
using System.Threading;
using Windows.UI.Core;

namespace System.Reactive.Windows.Threading
{
	/// <summary>
	/// Posts continuations (await, Rx, async void) back onto a <see cref="CoreDispatcher"/>. It lives in the
	/// namespace that the Windows threading part of Reactive Extensions used, which the code imports.
	/// </summary>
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
