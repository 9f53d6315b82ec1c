/*
 * Runs Rx work on a CoreDispatcher when it is idle; the delayed overloads wait on the task pool
 * and then pass the work to the immediate overload, so every action runs through RunIdleAsync.
 */
using System;
using System.Reactive.Concurrency;
using Windows.UI.Core;
using System.Reactive.Disposables;

namespace velneNex.Umbrella.Concurrency
{
	public class IdleCoreDispatcherScheduler : IScheduler
	{
		private readonly CoreDispatcher _dispatcher;

		public IdleCoreDispatcherScheduler(CoreDispatcher dispatcher) => _dispatcher = dispatcher;
		
		public DateTimeOffset Now => DateTimeOffset.Now;

		public IDisposable Schedule<TState>(TState state, DateTimeOffset dueTime, Func<IScheduler, TState, IDisposable> action)
		{
			// The delay elapses on the task pool, and only the dispatch afterwards goes through
			// the dispatcher.
			return Scheduler.Schedule(TaskPoolScheduler.Default, dueTime, () => Schedule(state, action));
		}

		public IDisposable Schedule<TState>(TState state, TimeSpan dueTime, Func<IScheduler, TState, IDisposable> action)
		{
			return Scheduler.Schedule(TaskPoolScheduler.Default, dueTime, () => Schedule(state, action));
		}
		
		public IDisposable Schedule<TState>(TState state, Func<IScheduler, TState, IDisposable> action)
		{
			// Disposing this cancels the token given to AsTask, which cancels the pending idle
			// call.
			var subscription = new CancellationDisposable();
			
			_dispatcher.RunIdleAsync(
					handler => { action(this, state); })
				.AsTask(subscription.Token);
					
			return subscription;
		}
	}
}
