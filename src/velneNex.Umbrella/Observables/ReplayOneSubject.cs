using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Observables
{
	/// <summary>
	/// A subject that keeps only its latest value and replays it to each new subscriber, then
	/// forwards the values that follow. With a scheduler, every notification reaches the
	/// subscribers on that scheduler, in order; without one, on the thread that produced it.
	/// Once disposed, the subject ignores new values and new subscribers.
	/// </summary>
	public class ReplayOneSubject<T> : ISubject<T>, IDisposable
	{
		private readonly object _gate = new object();
		private readonly IScheduler _scheduler;
		private readonly List<Subscription> _subscriptions = new List<Subscription>();

		private bool _hasValue;
		private T _value;
		private Notification<T> _terminal;
		private bool _isDisposed;

		/// <summary>
		/// A subject that notifies on the producing thread and starts with default(T), so a
		/// subscriber always gets a value at once.
		/// </summary>
		public ReplayOneSubject()
			: this(null, default(T))
		{
		}

		/// <summary>
		/// A subject that notifies on <paramref name="scheduler"/> and has no value until the first
		/// OnNext.
		/// </summary>
		public ReplayOneSubject(IScheduler scheduler, ReplayOneSubjectMode mode = ReplayOneSubjectMode.Default)
		{
			_scheduler = scheduler;
			Mode = mode;
		}

		/// <summary>
		/// A subject that notifies on <paramref name="scheduler"/> and starts with
		/// <paramref name="initialValue"/>, so a subscriber always gets a value at once.
		/// </summary>
		public ReplayOneSubject(IScheduler scheduler, T initialValue, ReplayOneSubjectMode mode = ReplayOneSubjectMode.Default)
			: this(scheduler, mode)
		{
			_hasValue = true;
			_value = initialValue;
		}

		public ReplayOneSubjectMode Mode { get; }

		/// <summary>
		/// True once a value is held (given at construction or pushed).
		/// </summary>
		protected bool HasValue
		{
			get
			{
				lock (_gate)
				{
					return _hasValue;
				}
			}
		}

		protected bool IsDisposed
		{
			get
			{
				lock (_gate)
				{
					return _isDisposed;
				}
			}
		}

		public virtual IDisposable Subscribe(IObserver<T> observer)
		{
			if (observer == null)
			{
				throw new ArgumentNullException(nameof(observer));
			}

			Subscription subscription;
			bool mustDrain = false;
			lock (_gate)
			{
				if (_isDisposed)
				{
					return Disposable.Empty;
				}

				subscription = new Subscription(this, observer, _scheduler);
				if (_hasValue)
				{
					mustDrain |= subscription.Enqueue(Notification.CreateOnNext(_value));
				}

				if (_terminal != null)
				{
					mustDrain |= subscription.Enqueue(_terminal);
				}
				else
				{
					_subscriptions.Add(subscription);
				}
			}

			if (mustDrain)
			{
				subscription.StartDrain();
			}

			return subscription;
		}

		/// <summary>
		/// The held value (or the next one when none is held yet), as a task.
		/// </summary>
		public Task<T> FirstAsync(CancellationToken ct)
		{
			return ObservableFirstAsyncExtensions.FirstAsync(this, ct);
		}

		public void OnNext(T value)
		{
			Publish(Notification.CreateOnNext(value), onlyIfEmpty: false);
		}

		public void OnError(Exception error)
		{
			if (error == null)
			{
				throw new ArgumentNullException(nameof(error));
			}

			Publish(Notification.CreateOnError<T>(error), onlyIfEmpty: false);
		}

		public void OnCompleted()
		{
			Publish(Notification.CreateOnCompleted<T>(), onlyIfEmpty: false);
		}

		/// <summary>
		/// Pushes <paramref name="value"/> only if no value is held yet; returns whether it was
		/// pushed.
		/// </summary>
		protected bool TryOnFirstNext(T value)
		{
			return Publish(Notification.CreateOnNext(value), onlyIfEmpty: true);
		}

		private bool Publish(Notification<T> notification, bool onlyIfEmpty)
		{
			Subscription[] toDrain;
			lock (_gate)
			{
				if (_isDisposed || _terminal != null || (onlyIfEmpty && _hasValue))
				{
					return false;
				}

				if (notification.Kind == NotificationKind.OnNext)
				{
					_hasValue = true;
					_value = notification.Value;
				}
				else
				{
					_terminal = notification;
				}

				var drains = new List<Subscription>(_subscriptions.Count);
				foreach (var subscription in _subscriptions)
				{
					if (subscription.Enqueue(notification))
					{
						drains.Add(subscription);
					}
				}

				if (_terminal != null)
				{
					_subscriptions.Clear();
				}

				toDrain = drains.ToArray();
			}

			foreach (var subscription in toDrain)
			{
				subscription.StartDrain();
			}

			return true;
		}

		private void Remove(Subscription subscription)
		{
			lock (_gate)
			{
				_subscriptions.Remove(subscription);
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			Subscription[] subscriptions;
			lock (_gate)
			{
				if (_isDisposed)
				{
					return;
				}

				_isDisposed = true;
				_hasValue = false;
				_value = default(T);
				subscriptions = _subscriptions.ToArray();
				_subscriptions.Clear();
			}

			foreach (var subscription in subscriptions)
			{
				subscription.Stop();
			}
		}

		/// <summary>
		/// One subscriber: its pending notifications, delivered one at a time and in order, on the
		/// subject's scheduler or on the thread that starts the delivery.
		/// </summary>
		private sealed class Subscription : IDisposable
		{
			private readonly ReplayOneSubject<T> _owner;
			private readonly IObserver<T> _observer;
			private readonly IScheduler _scheduler;
			private readonly Queue<Notification<T>> _queue = new Queue<Notification<T>>();
			private bool _isDraining;
			private bool _isStopped;

			public Subscription(ReplayOneSubject<T> owner, IObserver<T> observer, IScheduler scheduler)
			{
				_owner = owner;
				_observer = observer;
				_scheduler = scheduler;
			}

			/// <summary>
			/// Queues a notification; true when the caller must start the delivery.
			/// </summary>
			public bool Enqueue(Notification<T> notification)
			{
				lock (_queue)
				{
					if (_isStopped)
					{
						return false;
					}

					_queue.Enqueue(notification);
					if (_isDraining)
					{
						return false;
					}

					_isDraining = true;
					return true;
				}
			}

			public void StartDrain()
			{
				if (_scheduler == null)
				{
					Drain();
				}
				else
				{
					_scheduler.Schedule(Drain);
				}
			}

			private void Drain()
			{
				while (true)
				{
					Notification<T> notification;
					lock (_queue)
					{
						if (_isStopped || _queue.Count == 0)
						{
							_isDraining = false;
							return;
						}

						notification = _queue.Dequeue();
					}

					try
					{
						notification.Accept(_observer);
					}
					catch
					{
						lock (_queue)
						{
							_isDraining = false;
						}
						throw;
					}
				}
			}

			public void Stop()
			{
				lock (_queue)
				{
					_isStopped = true;
					_queue.Clear();
				}
			}

			public void Dispose()
			{
				Stop();
				_owner.Remove(this);
			}
		}
	}
}
