using System;
using System.Reactive.Concurrency;

namespace velneNex.Umbrella.Concurrency
{
	/// <summary>
	/// A scheduler whose work items carry a priority: a lower number runs first, and work
	/// scheduled through the plain <see cref="IScheduler"/> members gets the scheduler's own
	/// priority.
	/// </summary>
	public interface IPriorityScheduler : IScheduler
	{
		IDisposable Schedule<TState>(TState state, Func<IScheduler, TState, IDisposable> action, int priority);

		IDisposable Schedule<TState>(TState state, TimeSpan dueTime, Func<IScheduler, TState, IDisposable> action, int priority);

		IDisposable Schedule<TState>(TState state, DateTimeOffset dueTime, Func<IScheduler, TState, IDisposable> action, int priority);
	}
}
