using System;
using System.Reactive.Concurrency;
using System.Reactive.Linq;

namespace velneNex.Umbrella.Observables
{
	/// <summary>
	/// An async value that runs its source once, on first subscription, and replays the result (or
	/// the error) to every subscriber on the given scheduler.
	/// </summary>
	public class ReplayAsyncValue<T> : IAsyncValue<T>
	{
		private readonly IObservable<T> _replay;

		public ReplayAsyncValue(IScheduler scheduler, IAsyncValue<T> source)
			: this(scheduler, () => source)
		{
			if (source == null)
			{
				throw new ArgumentNullException(nameof(source));
			}
		}

		public ReplayAsyncValue(IScheduler scheduler, Func<IAsyncValue<T>> sourceFactory)
		{
			if (sourceFactory == null)
			{
				throw new ArgumentNullException(nameof(sourceFactory));
			}

			var source = Observable.Defer(() => sourceFactory());
			_replay = (scheduler == null ? source.Replay(1) : source.Replay(1, scheduler)).AutoConnect(1);
		}

		public IDisposable Subscribe(IObserver<T> observer)
		{
			return _replay.Subscribe(observer);
		}
	}
}
