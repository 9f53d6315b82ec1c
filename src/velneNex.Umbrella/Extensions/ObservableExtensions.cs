using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Logging;

namespace velneNex.Umbrella.Extensions
{
	/// <summary>
	/// Observable operators missing from Rx.
	/// </summary>
	public static class ObservableExtensions
	{
		#region Switching

		/// <summary>
		/// For each value, subscribes the observable made from it and drops (disposes) the one made
		/// from the previous value.
		/// </summary>
		public static IObservable<TResult> SelectManyDisposePrevious<TSource, TResult>(this IObservable<TSource> source, Func<TSource, IObservable<TResult>> selector)
		{
			return source.Select(selector).Switch();
		}

		/// <summary>
		/// For each value, starts a task (on <paramref name="scheduler"/> when given) and cancels
		/// the task started for the previous value.
		/// </summary>
		public static IObservable<TResult> SelectManyDisposePrevious<TSource, TResult>(this IObservable<TSource> source, Func<TSource, CancellationToken, Task<TResult>> selector, IScheduler scheduler = null)
		{
			return source
				.Select(value => Start(Observable.FromAsync(ct => selector(value, ct)), scheduler))
				.Switch();
		}

		/// <summary>
		/// For each value, starts a task (on <paramref name="scheduler"/> when given) and cancels
		/// the task started for the previous value; gives <see cref="Unit"/> when a task completes.
		/// </summary>
		public static IObservable<Unit> SelectManyDisposePrevious<TSource>(this IObservable<TSource> source, Func<TSource, CancellationToken, Task> selector, IScheduler scheduler = null)
		{
			return source
				.Select(value => Start(Observable.FromAsync(ct => selector(value, ct)), scheduler))
				.Switch();
		}

		/// <summary>
		/// For a value, subscribes the observable made from it, and skips the values that come
		/// while that observable is still running (a simple debounce for handlers). With
		/// <paramref name="continueOnError"/>, an error of one of those observables is logged and
		/// the next value is handled again; otherwise the error ends the result.
		/// </summary>
		public static IObservable<TResult> SkipWhileSelectMany<TSource, TResult>(this IObservable<TSource> source, Func<TSource, IObservable<TResult>> selector, bool continueOnError)
		{
			return Observable.Create<TResult>(observer =>
			{
				var gate = new object();
				var isRunning = false;
				var sourceCompleted = false;
				var inners = new CompositeDisposable();

				Action innerDone = () =>
				{
					lock (gate)
					{
						isRunning = false;
						if (sourceCompleted)
						{
							observer.OnCompleted();
						}
					}
				};

				var subscription = source.Subscribe(
					value =>
					{
						lock (gate)
						{
							if (isRunning)
							{
								return;
							}

							isRunning = true;
						}

						IObservable<TResult> inner;
						try
						{
							inner = selector(value);
						}
						catch (Exception e)
						{
							inner = Observable.Throw<TResult>(e);
						}

						var innerSubscription = new SingleAssignmentDisposable();
						inners.Add(innerSubscription);
						innerSubscription.Disposable = inner.Subscribe(
							result =>
							{
								lock (gate)
								{
									observer.OnNext(result);
								}
							},
							error =>
							{
								inners.Remove(innerSubscription);
								if (continueOnError)
								{
									source.Log().Error("A handler failed; the next value is handled again.", error);
									innerDone();
								}
								else
								{
									lock (gate)
									{
										observer.OnError(error);
									}
								}
							},
							() =>
							{
								inners.Remove(innerSubscription);
								innerDone();
							});
					},
					error =>
					{
						lock (gate)
						{
							observer.OnError(error);
						}
					},
					() =>
					{
						lock (gate)
						{
							sourceCompleted = true;
							if (!isRunning)
							{
								observer.OnCompleted();
							}
						}
					});

				return new CompositeDisposable(subscription, inners);
			});
		}

		private static IObservable<T> Start<T>(IObservable<T> work, IScheduler scheduler)
		{
			return scheduler == null ? work : work.SubscribeOn(scheduler);
		}

		#endregion

		#region Projections and filters

		public static IObservable<Unit> SelectUnit<T>(this IObservable<T> source)
		{
			return source.Select(_ => Unit.Default);
		}

		/// <summary>
		/// <see cref="Unit"/> in place of the value of an async value.
		/// </summary>
		public static IAsyncValue<Unit> SelectUnit<T>(this IAsyncValue<T> source)
		{
			return Observable.Select(source, _ => Unit.Default).AsAsyncValue();
		}

		/// <summary>
		/// The value when it is true; completes without value otherwise.
		/// </summary>
		public static IAsyncValue<bool> WhereTrue(this IAsyncValue<bool> source)
		{
			return Observable.Where(source, value => value).AsAsyncValue();
		}

		/// <summary>
		/// The values of the source without its null values.
		/// </summary>
		public static IObservable<T> Trim<T>(this IObservable<T> source)
		{
			return source.Where(value => value != null);
		}

		public static IObservable<bool> WhereTrue(this IObservable<bool> source)
		{
			return source.Where(value => value);
		}

		public static IObservable<bool> WhereFalse(this IObservable<bool> source)
		{
			return source.Where(value => !value);
		}

		public static IObservable<bool> Negate(this IObservable<bool> source)
		{
			return source.Select(value => !value);
		}

		/// <summary>
		/// Starts with a <see cref="Unit"/>, sent on <paramref name="scheduler"/>.
		/// </summary>
		public static IObservable<Unit> StartWithUnit(this IObservable<Unit> source, IScheduler scheduler)
		{
			return source.StartWith(scheduler, Unit.Default);
		}

		/// <summary>
		/// Starts with the values of <paramref name="first"/> (for example an async value giving
		/// the current state), then gives the source's values.
		/// </summary>
		public static IObservable<T> StartWith<T>(this IObservable<T> source, IObservable<T> first)
		{
			return first.Concat(source);
		}

		/// <summary>
		/// Starts with the result of <paramref name="valueFactory"/>, computed on
		/// <paramref name="scheduler"/> at each subscription (so the current state at that time),
		/// then gives the source's values.
		/// </summary>
		public static IObservable<T> StartWith<T>(this IObservable<T> source, Func<T> valueFactory, IScheduler scheduler)
		{
			return Observable.Defer(() => Observable.Return(valueFactory())).SubscribeOn(scheduler).Concat(source);
		}

		/// <summary>
		/// Starts with the result of <paramref name="valueFactory"/>, run on
		/// <paramref name="scheduler"/> at each subscription, then gives the source's values.
		/// </summary>
		public static IObservable<T> StartWith<T>(this IObservable<T> source, Func<Task<T>> valueFactory, IScheduler scheduler)
		{
			return Observable.FromAsync(valueFactory).SubscribeOn(scheduler).Concat(source);
		}

		/// <summary>
		/// Like Finally, runs <paramref name="action"/> once when the sequence completes or the
		/// subscription is disposed, but not when the sequence ends with an error.
		/// </summary>
		public static IObservable<T> FinallyWithNoError<T>(this IObservable<T> source, Action action)
		{
			return Observable.Create<T>(observer =>
			{
				var done = 0;
				var subscription = source.Subscribe(
					observer.OnNext,
					e =>
					{
						Interlocked.Exchange(ref done, 1);
						observer.OnError(e);
					},
					() =>
					{
						try
						{
							observer.OnCompleted();
						}
						finally
						{
							if (Interlocked.Exchange(ref done, 1) == 0)
							{
								action();
							}
						}
					});

				return Disposable.Create(() =>
				{
					subscription.Dispose();
					if (Interlocked.Exchange(ref done, 1) == 0)
					{
						action();
					}
				});
			});
		}

		/// <summary>
		/// Pairs each value with the one before it (default(T) for the first value).
		/// </summary>
		public static IObservable<TResult> SelectWithPreviousValue<T, TResult>(this IObservable<T> source, Func<T, T, TResult> selector)
		{
			return Observable.Defer(() =>
			{
				var previous = default(T);
				return source.Select(current =>
				{
					var result = selector(previous, current);
					previous = current;
					return result;
				});
			});
		}

		/// <summary>
		/// Like TakeWhile, but also gives the first value that fails the predicate before it
		/// completes.
		/// </summary>
		public static IObservable<T> TakeWhileWithLast<T>(this IObservable<T> source, Func<T, bool> predicate)
		{
			return Observable.Create<T>(observer =>
			{
				var subscription = new SingleAssignmentDisposable();
				subscription.Disposable = source.Subscribe(
					value =>
					{
						bool goOn;
						try
						{
							goOn = predicate(value);
						}
						catch (Exception e)
						{
							observer.OnError(e);
							subscription.Dispose();
							return;
						}

						observer.OnNext(value);
						if (!goOn)
						{
							observer.OnCompleted();
							subscription.Dispose();
						}
					},
					observer.OnError,
					observer.OnCompleted);

				return subscription;
			});
		}

		/// <summary>
		/// Runs <paramref name="action"/> on each value when <paramref name="condition"/> is true;
		/// the source unchanged otherwise.
		/// </summary>
		public static IObservable<T> DoIf<T>(this IObservable<T> source, bool condition, Action<T> action)
		{
			return condition ? source.Do(action) : source;
		}

		/// <summary>
		/// Runs <paramref name="onSubscribe"/> each time the observable is subscribed, before the
		/// subscription.
		/// </summary>
		public static IObservable<T> DoOnSubscribe<T>(this IObservable<T> source, Action onSubscribe)
		{
			return Observable.Defer(() =>
			{
				onSubscribe();
				return source;
			});
		}

		/// <summary>
		/// Runs <paramref name="onSubscribe"/> each time the async value is subscribed, before the
		/// subscription.
		/// </summary>
		public static IAsyncValue<T> DoOnSubscribe<T>(this IAsyncValue<T> source, Action onSubscribe)
		{
			if (onSubscribe == null)
			{
				throw new ArgumentNullException(nameof(onSubscribe));
			}

			return Observable.Defer(() =>
			{
				onSubscribe();
				return (IObservable<T>)source;
			})
			.AsAsyncValue();
		}

		/// <summary>
		/// Continues with the observable made by <paramref name="fallback"/> when the source
		/// completes without any value.
		/// </summary>
		public static IObservable<T> WhenEmpty<T>(this IObservable<T> source, Func<IObservable<T>> fallback)
		{
			return Observable.Create<T>(observer =>
			{
				var sourceSubscription = new SingleAssignmentDisposable();
				var fallbackSubscription = new SingleAssignmentDisposable();
				var hasValue = false;

				sourceSubscription.Disposable = source.Subscribe(
					value =>
					{
						hasValue = true;
						observer.OnNext(value);
					},
					observer.OnError,
					() =>
					{
						if (hasValue)
						{
							observer.OnCompleted();
							return;
						}

						IObservable<T> next;
						try
						{
							next = fallback();
						}
						catch (Exception e)
						{
							observer.OnError(e);
							return;
						}

						fallbackSubscription.Disposable = next.Subscribe(observer);
					});

				// Two slots, so a source that completes during Subscribe cannot have its fallback
				// replaced (and disposed) by the assignment of its own subscription.
				return new CompositeDisposable(sourceSubscription, fallbackSubscription);
			});
		}

		/// <summary>
		/// <see cref="Unit"/> once the source completes, whatever values it gave.
		/// </summary>
		public static IAsyncValue<Unit> SelectCompletedAsUnit<T>(this IObservable<T> source)
		{
			return source
				.IgnoreElements()
				.Select(_ => Unit.Default)
				.Concat(Observable.Return(Unit.Default))
				.AsAsyncValue();
		}

		/// <summary>
		/// The source, failing with the first exception that <paramref name="errors"/> gives.
		/// </summary>
		public static IObservable<T> MergeException<T>(this IObservable<T> source, IObservable<Exception> errors)
		{
			return source.Merge(errors.SelectMany(error => Observable.Throw<T>(error)));
		}

		#endregion

		#region Errors and logging

		/// <summary>
		/// On an error of the source, logs <paramref name="message"/> with the error, then gives
		/// <paramref name="fallback"/> (on <paramref name="scheduler"/>) and completes.
		/// </summary>
		public static IObservable<T> CatchAndLog<T>(this IObservable<T> source, Func<Exception, string> message, Func<T> fallback, IScheduler scheduler)
		{
			return source.Catch<T, Exception>(error =>
			{
				source.Log().Error(message(error), error);
				return Observable.Defer(() => Observable.Return(fallback())).SubscribeOn(scheduler);
			});
		}

		/// <summary>
		/// Logs the subscriptions and notifications of the source at Debug level, under
		/// <paramref name="name"/>.
		/// </summary>
		public static IObservable<T> LogDebug<T>(this IObservable<T> source, string name, ILog log = null)
		{
			return source.LogNotifications(log ?? LogManager.GetLogger(typeof(ObservableExtensions)), name, LogLevel.Debug);
		}

		/// <summary>
		/// Logs the subscriptions and notifications of the source at Info level (errors at Error
		/// level), under <paramref name="name"/>.
		/// </summary>
		public static IObservable<T> LogInfo<T>(this IObservable<T> source, ILog log, string name)
		{
			return source.LogNotifications(log ?? LogManager.GetLogger(typeof(ObservableExtensions)), name, LogLevel.Info);
		}

		private static IObservable<T> LogNotifications<T>(this IObservable<T> source, ILog log, string name, LogLevel level)
		{
			Func<bool> isEnabled = () => level == LogLevel.Debug ? log.IsDebugEnabled : log.IsInfoEnabled;
			Action<string> write = text =>
			{
				if (level == LogLevel.Debug)
				{
					log.Debug(text);
				}
				else
				{
					log.Info(text);
				}
			};

			return Observable.Create<T>(observer =>
			{
				if (isEnabled())
				{
					write(name + ": subscribed");
				}

				var subscription = source.Subscribe(
					value =>
					{
						if (isEnabled())
						{
							write(name + ": OnNext(" + value + ")");
						}
						observer.OnNext(value);
					},
					error =>
					{
						log.Error(name + ": OnError", error);
						observer.OnError(error);
					},
					() =>
					{
						if (isEnabled())
						{
							write(name + ": OnCompleted");
						}
						observer.OnCompleted();
					});

				return Disposable.Create(() =>
				{
					subscription.Dispose();
					if (isEnabled())
					{
						write(name + ": disposed");
					}
				});
			});
		}

		#endregion

		#region Gating and tasks

		/// <summary>
		/// Holds the values of the source while <paramref name="isOpen"/> is false (or has given no
		/// value yet), sends the held values in order when it turns true, and lets the values
		/// through while it stays true.
		/// </summary>
		public static IObservable<T> GatedBuffer<T>(this IObservable<T> source, IObservable<bool> isOpen)
		{
			return Observable.Create<T>(observer =>
			{
				var gate = new object();
				var held = new System.Collections.Generic.Queue<T>();
				var open = false;

				var gateSubscription = isOpen.Subscribe(
					value =>
					{
						lock (gate)
						{
							open = value;
							while (open && held.Count > 0)
							{
								observer.OnNext(held.Dequeue());
							}
						}
					},
					error =>
					{
						lock (gate)
						{
							observer.OnError(error);
						}
					});

				var sourceSubscription = source.Subscribe(
					value =>
					{
						lock (gate)
						{
							if (open)
							{
								observer.OnNext(value);
							}
							else
							{
								held.Enqueue(value);
							}
						}
					},
					error =>
					{
						lock (gate)
						{
							observer.OnError(error);
						}
					},
					() =>
					{
						lock (gate)
						{
							observer.OnCompleted();
						}
					});

				return new CompositeDisposable(gateSubscription, sourceSubscription);
			});
		}

		/// <summary>
		/// The result of the task, delivered on the synchronization context current when this is
		/// called (where the task completes when there is none).
		/// </summary>
		public static IObservable<T> ToObservableWithCurrentSynchronizationContext<T>(this Task<T> task)
		{
			var context = SynchronizationContext.Current;
			var result = task.ToObservable();
			return context == null ? result : result.ObserveOn(new SynchronizationContextScheduler(context));
		}

		/// <summary>
		/// <see cref="Unit"/> once the task completes, delivered on the synchronization context
		/// current when this is called.
		/// </summary>
		public static IObservable<Unit> ToObservableWithCurrentSynchronizationContext(this Task task)
		{
			var context = SynchronizationContext.Current;
			var result = task.ToObservable();
			return context == null ? result : result.ObserveOn(new SynchronizationContextScheduler(context));
		}

		#endregion

		#region Timing and sharing

		/// <summary>
		/// Gives the latest value at most once per <paramref name="minDelay"/>: a value starts a
		/// delay, and when it ends the latest value received is sent. Values are thus at least
		/// <paramref name="minDelay"/> apart, and none waits longer than that. A value still waiting
		/// when the source completes is sent before the completion.
		/// </summary>
		public static IObservable<T> MinDelaySample<T>(this IObservable<T> source, TimeSpan minDelay, IScheduler scheduler)
		{
			return Observable.Create<T>(observer =>
			{
				var gate = new object();
				var timer = new SerialDisposable();
				var subscription = new SingleAssignmentDisposable();
				var hasPending = false;
				var isWaiting = false;
				var isCompleted = false;
				var pending = default(T);

				Action<IScheduler> tick = null;
				tick = _ =>
				{
					lock (gate)
					{
						isWaiting = false;
						if (hasPending)
						{
							var value = pending;
							hasPending = false;
							pending = default(T);
							observer.OnNext(value);
						}

						if (isCompleted)
						{
							observer.OnCompleted();
						}
					}
				};

				subscription.Disposable = source.Subscribe(
					value =>
					{
						lock (gate)
						{
							pending = value;
							hasPending = true;
							if (!isWaiting)
							{
								isWaiting = true;
								timer.Disposable = scheduler.Schedule(minDelay, () => tick(scheduler));
							}
						}
					},
					error =>
					{
						lock (gate)
						{
							timer.Dispose();
							observer.OnError(error);
						}
					},
					() =>
					{
						lock (gate)
						{
							isCompleted = true;
							if (!isWaiting)
							{
								observer.OnCompleted();
							}
						}
					});

				return new CompositeDisposable(subscription, timer);
			});
		}

		/// <summary>
		/// On an error, subscribes to the source again after <paramref name="delay"/> (waited on
		/// <paramref name="scheduler"/>), at most <paramref name="retryCount"/> times; the error
		/// after the last retry ends the result.
		/// </summary>
		public static IObservable<T> Retry<T>(this IObservable<T> source, int retryCount, TimeSpan delay, IScheduler scheduler)
		{
			return Observable.Defer(() =>
			{
				var retries = 0;
				IObservable<T> attempt = null;
				attempt = source.Catch<T, Exception>(error => ++retries > retryCount
					? Observable.Throw<T>(error)
					: Observable.Timer(delay, scheduler).SelectMany(_ => attempt));
				return attempt;
			});
		}

		/// <summary>
		/// Delivers the values, one at a time and in order, on the event loop of
		/// <paramref name="scheduler"/> (for example a dispatcher).
		/// </summary>
		public static IObservable<T> ObserveOnEventLoop<T>(this IObservable<T> source, IScheduler scheduler)
		{
			return source.ObserveOn(scheduler);
		}

		/// <summary>
		/// Shares one subscription to the source while there are subscribers, replaying the latest
		/// value to each new one on <paramref name="scheduler"/>.
		/// </summary>
		public static IObservable<T> ReplayOneRefCount<T>(this IObservable<T> source, IScheduler scheduler)
		{
			return source.Replay(1, scheduler).RefCount();
		}

		#endregion

		#region Awaiting and subscribing

		/// <summary>
		/// Sends <see cref="Unit.Default"/>.
		/// </summary>
		public static void OnNext(this IObserver<Unit> observer)
		{
			observer.OnNext(Unit.Default);
		}

		/// <summary>
		/// Subscribes for as long as <paramref name="subscriptions"/> is not disposed, logging an
		/// error of the source with <paramref name="errorMessage"/>.
		/// </summary>
		public static IDisposable SubscribeUntilDisposed<T>(this IObservable<T> source, CompositeDisposable subscriptions, ILog log, string errorMessage)
		{
			var subscription = source.Subscribe(
				_ => { },
				e => (log ?? source.Log()).Error(errorMessage, e));

			subscriptions.Add(subscription);
			return subscription;
		}

		#endregion
	}
}
