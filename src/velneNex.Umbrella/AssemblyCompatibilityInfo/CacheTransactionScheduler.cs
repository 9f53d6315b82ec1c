using System;
using System.Reactive.Concurrency;
using velneNex.Umbrella.Web.Query.Cache;

namespace velneNex.Umbrella.AssemblyCompatibilityInfo
{
	/// <summary>
	/// Runs the work of an inner scheduler inside a cache transaction with the policy and time to
	/// live of a given one, so that queries started from that work see the transaction that was
	/// current when the work was set up, whatever thread it runs on.
	/// </summary>
	public class CacheTransactionScheduler : IScheduler
	{
		private readonly IScheduler _inner;
		private readonly CachePolicy _policy;
		private readonly TimeSpan? _timeToLive;

		public CacheTransactionScheduler(IScheduler inner, QueryCacheTransaction transaction)
		{
			if (inner == null)
			{
				throw new ArgumentNullException("inner");
			}

			if (transaction == null)
			{
				throw new ArgumentNullException("transaction");
			}

			_inner = inner;
			_policy = transaction.Policy;
			_timeToLive = transaction.TimeToLive;
		}

		public DateTimeOffset Now
		{
			get { return _inner.Now; }
		}

		public IDisposable Schedule<TState>(TState state, Func<IScheduler, TState, IDisposable> action)
		{
			return _inner.Schedule(state, (_, s) => Run(action, s));
		}

		public IDisposable Schedule<TState>(TState state, TimeSpan dueTime, Func<IScheduler, TState, IDisposable> action)
		{
			return _inner.Schedule(state, dueTime, (_, s) => Run(action, s));
		}

		public IDisposable Schedule<TState>(TState state, DateTimeOffset dueTime, Func<IScheduler, TState, IDisposable> action)
		{
			return _inner.Schedule(state, dueTime, (_, s) => Run(action, s));
		}

		private IDisposable Run<TState>(Func<IScheduler, TState, IDisposable> action, TState state)
		{
			using (new QueryCacheTransaction(_policy, _timeToLive))
			{
				// Recursive work goes through this scheduler too, so it keeps the transaction.
				return action(this, state);
			}
		}
	}
}
