/*
 * Extends the executing flag with an observable stream of its changes.
 */
using System;

namespace velneNex.Umbrella.Client.Commands
{
	public interface IAsyncCommand3 : IAsyncCommand2
	{
		IObservable<bool> ObserveIsExecuting();
	}
}
