using System;
using System.Collections.Concurrent;
using System.Reactive.Concurrency;

namespace velneNex.Umbrella.Concurrency
{
	/// <summary>
	/// Maps each scope to a priority of one shared priority event loop. Scopes with the same
	/// priority share one scheduler; each scheduler is created on first use, then kept.
	/// </summary>
	public class BackgroundSchedulerProvider<TScope> : IBackgroundSchedulerProvider<TScope>
	{
		private readonly IPriorityEventLoopScheduler _loop;
		private readonly Func<TScope, int> _prioritySelector;
		private readonly Func<IScheduler, IScheduler> _decorator;
		private readonly ConcurrentDictionary<int, ScopeScheduler> _schedulers = new ConcurrentDictionary<int, ScopeScheduler>();

		/// <param name="loop">The event loop that runs the work of every scope.</param>
		/// <param name="prioritySelector">The priority of a scope; a lower number runs first.</param>
		/// <param name="decorator">Wraps each priority scheduler (error handling, context propagation); optional.</param>
		public BackgroundSchedulerProvider(IPriorityEventLoopScheduler loop, Func<TScope, int> prioritySelector, Func<IScheduler, IScheduler> decorator = null)
		{
			if (loop == null)
			{
				throw new ArgumentNullException(nameof(loop));
			}
			if (prioritySelector == null)
			{
				throw new ArgumentNullException(nameof(prioritySelector));
			}

			_loop = loop;
			_prioritySelector = prioritySelector;
			_decorator = decorator ?? (s => s);
		}

		public IPriorityScheduler Get(TScope scope)
		{
			return GetForPriority(_prioritySelector(scope));
		}

		private ScopeScheduler GetForPriority(int priority)
		{
			return _schedulers.GetOrAdd(priority, p => new ScopeScheduler(this, p, _decorator(_loop.CreatePriorityScheduler(p))));
		}

		/// <summary>
		/// The scheduler of one priority. Work given an explicit priority goes to the (decorated)
		/// scheduler of that priority.
		/// </summary>
		private sealed class ScopeScheduler : IPriorityScheduler
		{
			private readonly BackgroundSchedulerProvider<TScope> _owner;
			private readonly int _priority;
			private readonly IScheduler _inner;

			public ScopeScheduler(BackgroundSchedulerProvider<TScope> owner, int priority, IScheduler inner)
			{
				_owner = owner;
				_priority = priority;
				_inner = inner;
			}

			public DateTimeOffset Now => _inner.Now;

			public IDisposable Schedule<TState>(TState state, Func<IScheduler, TState, IDisposable> action)
				=> _inner.Schedule(state, action);

			public IDisposable Schedule<TState>(TState state, TimeSpan dueTime, Func<IScheduler, TState, IDisposable> action)
				=> _inner.Schedule(state, dueTime, action);

			public IDisposable Schedule<TState>(TState state, DateTimeOffset dueTime, Func<IScheduler, TState, IDisposable> action)
				=> _inner.Schedule(state, dueTime, action);

			public IDisposable Schedule<TState>(TState state, Func<IScheduler, TState, IDisposable> action, int priority)
				=> For(priority).Schedule(state, action);

			public IDisposable Schedule<TState>(TState state, TimeSpan dueTime, Func<IScheduler, TState, IDisposable> action, int priority)
				=> For(priority).Schedule(state, dueTime, action);

			public IDisposable Schedule<TState>(TState state, DateTimeOffset dueTime, Func<IScheduler, TState, IDisposable> action, int priority)
				=> For(priority).Schedule(state, dueTime, action);

			private IScheduler For(int priority)
				=> priority == _priority ? _inner : _owner.GetForPriority(priority)._inner;

			public override string ToString() => "BackgroundScheduler(priority " + _priority + ")";
		}
	}
}
