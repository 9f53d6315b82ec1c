using System;
using System.Reactive.Concurrency;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Observables
{
	/// <summary>
	/// A <see cref="ReplayOneSubject{T}"/> whose first value is loaded asynchronously. The first
	/// subscriber starts the load (on the subject's scheduler); its result becomes the value unless
	/// a value was pushed meanwhile. A failed load is sent as OnError. Disposing the subject cancels
	/// a load in progress.
	/// </summary>
	public class ReplayOneSubjectWithInitialValue<T> : ReplayOneSubject<T>
	{
		private readonly IScheduler _scheduler;
		private readonly Func<CancellationToken, Task<T>> _initialValue;
		private readonly CancellationTokenSource _cancellation = new CancellationTokenSource();
		private int _isLoadStarted;

		public ReplayOneSubjectWithInitialValue(IScheduler scheduler, Func<CancellationToken, Task<T>> initialValue, ReplayOneSubjectMode mode = ReplayOneSubjectMode.Default)
			: base(scheduler, mode)
		{
			if (initialValue == null)
			{
				throw new ArgumentNullException(nameof(initialValue));
			}

			_scheduler = scheduler ?? Scheduler.Immediate;
			_initialValue = initialValue;
		}

		public override IDisposable Subscribe(IObserver<T> observer)
		{
			var subscription = base.Subscribe(observer);

			if (Interlocked.Exchange(ref _isLoadStarted, 1) == 0)
			{
				_scheduler.Schedule(() => Load());
			}

			return subscription;
		}

		private async void Load()
		{
			var ct = _cancellation.Token;
			try
			{
				var value = await _initialValue(ct);
				if (!ct.IsCancellationRequested)
				{
					TryOnFirstNext(value);
				}
			}
			catch (Exception e)
			{
				if (!ct.IsCancellationRequested)
				{
					this.Log().Error("The initial value of the subject could not be loaded.", e);
					OnError(e);
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			try
			{
				_cancellation.Cancel();
			}
			catch (ObjectDisposedException)
			{
			}

			base.Dispose(disposing);
		}
	}
}
