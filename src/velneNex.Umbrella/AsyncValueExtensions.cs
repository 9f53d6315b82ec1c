using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;

namespace velneNex.Umbrella
{
	/// <summary>
	/// Conversions to <see cref="IAsyncValue{T}"/> and the operators that keep a value an async
	/// value. Awaiting an async value (directly, or through <see cref="ToTask{T}"/> and
	/// FirstAsync) gives its first value; an async value that completes without
	/// value fails with <see cref="InvalidOperationException"/>.
	/// </summary>
	public static class AsyncValueExtensions
	{
		#region Conversions

		/// <summary>
		/// Sees an observable as an async value (the observable itself when it is one already).
		/// </summary>
		public static IAsyncValue<T> AsAsyncValue<T>(this IObservable<T> source)
		{
			if (source == null)
			{
				throw new ArgumentNullException(nameof(source));
			}

			return source as IAsyncValue<T> ?? new AsyncValueAdapter<T>(source);
		}

		/// <summary>
		/// The result of an already started task.
		/// </summary>
		public static IAsyncValue<T> AsAsyncValue<T>(this Task<T> task)
		{
			if (task == null)
			{
				throw new ArgumentNullException(nameof(task));
			}

			return new AsyncValueAdapter<T>(task.ToObservable());
		}

		/// <summary>
		/// <see cref="Unit"/> once an already started task completes.
		/// </summary>
		public static IAsyncValue<Unit> AsAsyncValue(this Task task)
		{
			if (task == null)
			{
				throw new ArgumentNullException(nameof(task));
			}

			return new AsyncValueAdapter<Unit>(task.ToObservable());
		}

		/// <summary>
		/// The result of a Windows Runtime asynchronous operation; disposing a subscription cancels
		/// the operation.
		/// </summary>
		public static IAsyncValue<T> AsAsyncValue<T>(this IAsyncOperation<T> operation)
		{
			if (operation == null)
			{
				throw new ArgumentNullException(nameof(operation));
			}

			return new AsyncValueAdapter<T>(Observable.FromAsync(ct => operation.AsTask(ct)));
		}

		/// <summary>
		/// Runs all the values together and gives their results in the order of the sources, once
		/// each has produced one. No source gives an empty array.
		/// </summary>
		public static IAsyncValue<T[]> CombineLatest<T>(IEnumerable<IAsyncValue<T>> sources)
		{
			if (sources == null)
			{
				throw new ArgumentNullException(nameof(sources));
			}

			return Observable.Defer(() =>
			{
				var all = sources.ToArray();
				if (all.Length == 0)
				{
					return Observable.Return(new T[0]);
				}

				return Observable.CombineLatest(all.Select(s => (IObservable<T>)s)).Take(1).Select(values => values.ToArray());
			})
			.AsAsyncValue();
		}

		#endregion

		#region Awaiting

		/// <summary>
		/// The first value, as a task; disposing through the token cancels the value.
		/// </summary>
		public static Task<T> ToTask<T>(this IAsyncValue<T> source, CancellationToken ct)
		{
			return TaskObservableExtensions.ToTask(source.Take(1), ct);
		}

		/// <summary>
		/// The first value, or <paramref name="defaultValue"/> when the source completes empty.
		/// </summary>
		public static Task<T> FirstOrDefaultAsync<T>(this IObservable<T> source, CancellationToken ct, T defaultValue = default(T))
		{
			return TaskObservableExtensions.ToTask(source.Take(1).DefaultIfEmpty(defaultValue), ct);
		}

		/// <summary>
		/// Lets an async value be awaited: subscribes at once and completes with the first value.
		/// </summary>
		public static AsyncSubject<T> GetAwaiter<T>(this IAsyncValue<T> source)
		{
			if (source == null)
			{
				throw new ArgumentNullException(nameof(source));
			}

			return new AsyncSubject<T>(source);
		}

		#endregion

		#region Operators

		public static IAsyncValue<TResult> Select<T, TResult>(this IAsyncValue<T> source, Func<T, TResult> selector)
		{
			return Observable.Select(source, selector).AsAsyncValue();
		}

		/// <summary>
		/// Chains an observable made from the value (its first value is the result).
		/// </summary>
		public static IAsyncValue<TResult> SelectMany<T, TResult>(this IAsyncValue<T> source, Func<T, IObservable<TResult>> selector)
		{
			return Observable.SelectMany(source, selector).AsAsyncValue();
		}

		/// <summary>
		/// Combines the values of two async values once both are known.
		/// </summary>
		public static IAsyncValue<TResult> Zip<T1, T2, TResult>(this IAsyncValue<T1> first, IAsyncValue<T2> second, Func<T1, T2, TResult> resultSelector)
		{
			return Observable.Zip(first, second, resultSelector).AsAsyncValue();
		}

		/// <summary>
		/// Subscribes to (so starts) the value on <paramref name="scheduler"/>.
		/// </summary>
		public static IAsyncValue<T> SubscribeOn<T>(this IAsyncValue<T> source, IScheduler scheduler)
		{
			return Observable.SubscribeOn(source, scheduler).AsAsyncValue();
		}

		/// <summary>
		/// Delivers the value on <paramref name="scheduler"/>.
		/// </summary>
		public static IAsyncValue<T> ObserveOn<T>(this IAsyncValue<T> source, IScheduler scheduler)
		{
			return Observable.ObserveOn(source, scheduler).AsAsyncValue();
		}


		/// <summary>
		/// <see cref="Unit"/> once the source gives its first value (the rest is not waited for).
		/// </summary>
		public static IAsyncValue<Unit> SelectValueUnit<T>(this IObservable<T> source)
		{
			return Observable.Select(Observable.Take(source, 1), _ => Unit.Default).AsAsyncValue();
		}

		/// <summary>
		/// Chains a second async value, made from the value of the first.
		/// </summary>
		public static IAsyncValue<TResult> SelectValue<T, TResult>(this IAsyncValue<T> source, Func<T, IAsyncValue<TResult>> selector)
		{
			if (selector == null)
			{
				throw new ArgumentNullException(nameof(selector));
			}

			return Observable.SelectMany(source, value => (IObservable<TResult>)selector(value)).AsAsyncValue();
		}

		/// <summary>
		/// Chains an asynchronous selector, started on <paramref name="scheduler"/> when given.
		/// </summary>
		public static IAsyncValue<TResult> SelectValue<T, TResult>(this IAsyncValue<T> source, Func<T, Task<TResult>> selector, IScheduler scheduler = null)
		{
			if (selector == null)
			{
				throw new ArgumentNullException(nameof(selector));
			}

			return source.SelectValue(value => AsyncValue.FromTask(() => selector(value), scheduler));
		}

		/// <summary>
		/// Pushes true to <paramref name="isProcessing"/> while the value runs, then false when it
		/// ends (value, error or cancellation).
		/// </summary>
		public static IAsyncValue<T> ProcessingState<T>(this IAsyncValue<T> source, IObserver<bool> isProcessing)
		{
			if (isProcessing == null)
			{
				throw new ArgumentNullException(nameof(isProcessing));
			}

			return Observable.Create<T>(observer =>
			{
				var isDone = 0;
				Action done = () =>
				{
					if (Interlocked.Exchange(ref isDone, 1) == 0)
					{
						isProcessing.OnNext(false);
					}
				};

				isProcessing.OnNext(true);

				var subscription = source.Subscribe(
					observer.OnNext,
					e =>
					{
						done();
						observer.OnError(e);
					},
					() =>
					{
						done();
						observer.OnCompleted();
					});

				return new CompositeDisposable(subscription, Disposable.Create(done));
			})
			.AsAsyncValue();
		}

		#endregion

		/// <summary>
		/// The awaiter of an async value: subscribed at creation, completed by the first value, an
		/// error, or a completion without value (an <see cref="InvalidOperationException"/>).
		/// </summary>
		public sealed class AsyncSubject<T> : IObserver<T>, INotifyCompletion
		{
			private readonly object _gate = new object();
			private readonly SingleAssignmentDisposable _subscription = new SingleAssignmentDisposable();
			private bool _isCompleted;
			private T _value;
			private ExceptionDispatchInfo _error;
			private Action _continuation;
			private ManualResetEventSlim _completed;

			internal AsyncSubject(IObservable<T> source)
			{
				_subscription.Disposable = source.Subscribe(this);
			}

			public bool IsCompleted
			{
				get
				{
					lock (_gate)
					{
						return _isCompleted;
					}
				}
			}

			public AsyncSubject<T> GetAwaiter()
			{
				return this;
			}

			public void OnCompleted(Action continuation)
			{
				if (continuation == null)
				{
					throw new ArgumentNullException(nameof(continuation));
				}

				lock (_gate)
				{
					if (!_isCompleted)
					{
						_continuation += continuation;
						return;
					}
				}

				continuation();
			}

			/// <summary>
			/// The first value; blocks until there is one when called before completion.
			/// </summary>
			public T GetResult()
			{
				ManualResetEventSlim completed = null;
				lock (_gate)
				{
					if (!_isCompleted)
					{
						completed = _completed ?? (_completed = new ManualResetEventSlim());
					}
				}

				completed?.Wait();

				_error?.Throw();
				return _value;
			}

			void IObserver<T>.OnNext(T value)
			{
				Complete(value, null);
			}

			void IObserver<T>.OnError(Exception error)
			{
				Complete(default(T), ExceptionDispatchInfo.Capture(error));
			}

			void IObserver<T>.OnCompleted()
			{
				Complete(default(T), ExceptionDispatchInfo.Capture(new InvalidOperationException("The async value completed without a value.")));
			}

			private void Complete(T value, ExceptionDispatchInfo error)
			{
				Action continuation;
				lock (_gate)
				{
					if (_isCompleted)
					{
						return;
					}

					_isCompleted = true;
					_value = value;
					_error = error;
					continuation = _continuation;
					_continuation = null;
					_completed?.Set();
				}

				_subscription.Dispose();
				continuation?.Invoke();
			}
		}

		/// <summary>
		/// An observable seen as an async value.
		/// </summary>
		private sealed class AsyncValueAdapter<T> : IAsyncValue<T>
		{
			private readonly IObservable<T> _source;

			public AsyncValueAdapter(IObservable<T> source)
			{
				_source = source;
			}

			public IDisposable Subscribe(IObserver<T> observer)
			{
				return _source.Subscribe(observer);
			}
		}
	}
}
