using System;

namespace velneNex.Umbrella.Concurrency
{
	/// <summary>
	/// A priority scheduler running its work on its own thread(s).
	/// </summary>
	public interface IPriorityEventLoopScheduler : IPriorityScheduler, IDisposable
	{
		/// <summary>
		/// A scheduler feeding this loop with work of the given priority.
		/// </summary>
		IScheduler2 CreatePriorityScheduler(int priority);

		/// <summary>
		/// Exceptions thrown by scheduled work.
		/// </summary>
		IObservable<Exception> UnhandleExceptions { get; }

		/// <summary>
		/// The number of threads the loop runs on.
		/// </summary>
		ushort NumberOfThreads { get; }
	}
}
