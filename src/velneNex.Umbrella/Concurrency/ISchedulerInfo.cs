using System.Reactive.Concurrency;

namespace velneNex.Umbrella.Concurrency
{
	/// <summary>
	/// What a thread knows about the scheduler it runs on.
	/// </summary>
	public interface ISchedulerInfo
	{
		/// <summary>
		/// True when the thread is a dispatcher (UI) thread.
		/// </summary>
		bool IsOnDispatcher { get; }

		/// <summary>
		/// The managed id of the dispatcher thread, or null when not on a dispatcher.
		/// </summary>
		int? DispatcherThreadId { get; }

		/// <summary>
		/// The scheduler of the thread's dispatcher, or null when not on a dispatcher.
		/// </summary>
		IScheduler GetDispatcher();
	}
}
