using System;
using System.Collections.Generic;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace velneNex.Umbrella.Extensions
{
	/// <summary>
	/// Turning sequences into timed observables.
	/// </summary>
	public static class EnumerableToObservableExtensions
	{
		/// <summary>
		/// Emits the items of the sequence one at a time on the scheduler: the first after
		/// <paramref name="dueTime"/>, each next one <paramref name="period"/> after the previous,
		/// then completes. The sequence is enumerated lazily, one item per tick, and enumeration
		/// stops when the subscription is disposed.
		/// </summary>
		public static IObservable<T> ToObservableWithDelay<T>(this IEnumerable<T> source, TimeSpan dueTime, TimeSpan period, IScheduler scheduler)
		{
			if (source == null)
			{
				throw new ArgumentNullException(nameof(source));
			}

			if (scheduler == null)
			{
				throw new ArgumentNullException(nameof(scheduler));
			}

			return Observable.Create<T>(observer =>
			{
				var enumerator = source.GetEnumerator();
				var schedule = scheduler.Schedule(dueTime, self =>
				{
					bool hasNext;
					T current = default(T);
					try
					{
						hasNext = enumerator.MoveNext();
						if (hasNext)
						{
							current = enumerator.Current;
						}
					}
					catch (Exception error)
					{
						observer.OnError(error);
						return;
					}

					if (!hasNext)
					{
						observer.OnCompleted();
						return;
					}

					observer.OnNext(current);
					self(period);
				});

				return new CompositeDisposable(2) { schedule, enumerator };
			});
		}
	}
}
