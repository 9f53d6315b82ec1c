using System;
using System.Reactive.Concurrency;

namespace velneNex.Umbrella.Concurrency
{
	/// <summary>
	/// A set of schedulers, used as the default ones when constructing commands and services.
	/// </summary>
	public interface ISchedulers
	{
		IScheduler Dispatcher { get; }

		IScheduler ThreadPool { get; }

		IScheduler NewThread { get; }

		IScheduler CurrentThread { get; }

		IScheduler Immediate { get; }

		/// <summary>
		/// Creates a scheduler running its work one item at a time on its own loop.
		/// </summary>
		IDisposableScheduler CreateEventLoop(Action<Exception> onUnhandledException = null, string name = null);
	}
}
