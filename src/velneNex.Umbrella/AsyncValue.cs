using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella
{
	/// <summary>
	/// Factories of <see cref="IAsyncValue{T}"/>. No factory starts any work before a subscription,
	/// and each subscription runs the work again.
	/// </summary>
	public static class AsyncValue
	{
		/// <summary>
		/// The value of a task started for each subscriber; the token given to the task is
		/// cancelled when the subscription is disposed.
		/// </summary>
		/// <param name="subscribeOn">Where the task is started; the subscribing thread when null.</param>
		/// <param name="observeOn">Where the result is delivered; where the task completes when null.</param>
		public static IAsyncValue<T> FromTask<T>(Func<CancellationToken, Task<T>> factory, IScheduler subscribeOn = null, IScheduler observeOn = null)
		{
			if (factory == null)
			{
				throw new ArgumentNullException(nameof(factory));
			}

			return Create(Observable.FromAsync(factory), subscribeOn, observeOn);
		}

		/// <summary>
		/// Completes with <see cref="Unit"/> when a task started for each subscriber completes.
		/// </summary>
		public static IAsyncValue<Unit> FromTask(Func<CancellationToken, Task> factory, IScheduler subscribeOn = null, IScheduler observeOn = null)
		{
			if (factory == null)
			{
				throw new ArgumentNullException(nameof(factory));
			}

			return Create(Observable.FromAsync(factory), subscribeOn, observeOn);
		}

		/// <summary>
		/// Completes with <see cref="Unit"/> when a task started for each subscriber completes (a
		/// task that takes no token).
		/// </summary>
		public static IAsyncValue<Unit> FromTask(Func<Task> factory, IScheduler subscribeOn = null, IScheduler observeOn = null)
		{
			if (factory == null)
			{
				throw new ArgumentNullException(nameof(factory));
			}

			return Create(Observable.FromAsync(factory), subscribeOn, observeOn);
		}

		/// <summary>
		/// The value of a task started for each subscriber (a task that takes no token).
		/// </summary>
		public static IAsyncValue<T> FromTask<T>(Func<Task<T>> factory, IScheduler subscribeOn = null, IScheduler observeOn = null)
		{
			if (factory == null)
			{
				throw new ArgumentNullException(nameof(factory));
			}

			return Create(Observable.FromAsync(factory), subscribeOn, observeOn);
		}

		/// <summary>
		/// The value of an asynchronous operation started for each subscriber, on
		/// <paramref name="scheduler"/> when given.
		/// </summary>
		public static IAsyncValue<T> FromAsync<T>(Func<Task<T>> factory, IScheduler scheduler = null)
		{
			return FromTask(factory, scheduler);
		}

		/// <summary>
		/// Completes with <see cref="Unit"/> when an asynchronous operation started for each
		/// subscriber completes.
		/// </summary>
		public static IAsyncValue<Unit> FromAsync(Func<Task> factory, IScheduler scheduler = null)
		{
			return FromTask(factory, scheduler);
		}

		/// <summary>
		/// A known value, delivered on <paramref name="scheduler"/> (at once when null).
		/// </summary>
		public static IAsyncValue<T> Return<T>(T value, IScheduler scheduler = null)
		{
			return (scheduler == null ? Observable.Return(value) : Observable.Return(value, scheduler)).AsAsyncValue();
		}

		/// <summary>
		/// <see cref="Unit.Default"/>, delivered on <paramref name="scheduler"/>.
		/// </summary>
		public static IAsyncValue<Unit> ReturnUnit(IScheduler scheduler = null)
		{
			return Return(Unit.Default, scheduler);
		}

		/// <summary>
		/// No value: completes at once on <paramref name="scheduler"/>.
		/// </summary>
		public static IAsyncValue<T> Empty<T>(IScheduler scheduler = null)
		{
			return (scheduler == null ? Observable.Empty<T>() : Observable.Empty<T>(scheduler)).AsAsyncValue();
		}

		/// <summary>
		/// Creates the async value at each subscription.
		/// </summary>
		public static IAsyncValue<T> Defer<T>(Func<IAsyncValue<T>> factory)
		{
			if (factory == null)
			{
				throw new ArgumentNullException(nameof(factory));
			}

			return Observable.Defer(() => (IObservable<T>)factory()).AsAsyncValue();
		}

		/// <summary>
		/// Runs <paramref name="factory"/> on <paramref name="scheduler"/> at each subscription and
		/// delivers its result there.
		/// </summary>
		public static IAsyncValue<T> DeferredStart<T>(Func<T> factory, IScheduler scheduler = null)
		{
			if (factory == null)
			{
				throw new ArgumentNullException(nameof(factory));
			}

			return Observable.Create<T>(observer =>
			{
				Action run = () =>
				{
					T value;
					try
					{
						value = factory();
					}
					catch (Exception e)
					{
						observer.OnError(e);
						return;
					}

					observer.OnNext(value);
					observer.OnCompleted();
				};

				if (scheduler == null)
				{
					run();
					return Disposable.Empty;
				}

				return scheduler.Schedule(run);
			})
			.AsAsyncValue();
		}

		/// <summary>
		/// Runs <paramref name="action"/> on <paramref name="scheduler"/> at each subscription, then
		/// delivers <see cref="Unit"/> there.
		/// </summary>
		public static IAsyncValue<Unit> DeferredStart(Action action, IScheduler scheduler = null)
		{
			if (action == null)
			{
				throw new ArgumentNullException(nameof(action));
			}

			return DeferredStart(() =>
			{
				action();
				return Unit.Default;
			}, scheduler);
		}

		private static IAsyncValue<T> Create<T>(IObservable<T> source, IScheduler subscribeOn, IScheduler observeOn)
		{
			if (subscribeOn != null)
			{
				source = source.SubscribeOn(subscribeOn);
			}

			if (observeOn != null)
			{
				source = source.ObserveOn(observeOn);
			}

			return source.AsAsyncValue();
		}
	}
}
