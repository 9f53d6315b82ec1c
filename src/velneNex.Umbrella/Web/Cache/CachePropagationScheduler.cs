using System;
using System.Reactive.Concurrency;
using velneNex.Umbrella.Web.Query.Cache;

namespace velneNex.Umbrella.Web.Cache
{
	/// <summary>
	/// Wraps a scheduler so that work carries the cache transaction that was current when it was
	/// scheduled: the work runs inside a transaction with the same policy and time to live, whatever
	/// thread the inner scheduler runs it on. Work scheduled outside any transaction runs as is.
	/// </summary>
	public class CachePropagationScheduler : IScheduler
	{
		private readonly IScheduler _inner;

		public CachePropagationScheduler(IScheduler inner)
		{
			if (inner == null)
			{
				throw new ArgumentNullException("inner");
			}

			_inner = inner;
		}

		public DateTimeOffset Now
		{
			get { return _inner.Now; }
		}

		public IDisposable Schedule<TState>(TState state, Func<IScheduler, TState, IDisposable> action)
		{
			var run = Propagate(action);
			return _inner.Schedule(state, (_, s) => run(s));
		}

		public IDisposable Schedule<TState>(TState state, TimeSpan dueTime, Func<IScheduler, TState, IDisposable> action)
		{
			var run = Propagate(action);
			return _inner.Schedule(state, dueTime, (_, s) => run(s));
		}

		public IDisposable Schedule<TState>(TState state, DateTimeOffset dueTime, Func<IScheduler, TState, IDisposable> action)
		{
			var run = Propagate(action);
			return _inner.Schedule(state, dueTime, (_, s) => run(s));
		}

		private Func<TState, IDisposable> Propagate<TState>(Func<IScheduler, TState, IDisposable> action)
		{
			// The transaction is read when the work is set up, not when it runs.
			var transaction = QueryCacheTransaction.Current;
			if (transaction == null)
			{
				// Recursive work goes through this scheduler, so it picks up any transaction
				// the work itself opens.
				return s => action(this, s);
			}

			var policy = transaction.Policy;
			var timeToLive = transaction.TimeToLive;
			return s =>
			{
				using (new QueryCacheTransaction(policy, timeToLive))
				{
					return action(this, s);
				}
			};
		}
	}
}
