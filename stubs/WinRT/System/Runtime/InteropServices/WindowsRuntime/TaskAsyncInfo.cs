// Part of the stand-in for the Windows Runtime.
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;

namespace System.Runtime.InteropServices.WindowsRuntime
{
	/// <summary>
	/// A running .NET task seen as a Windows Runtime asynchronous action or operation: the state, the error,
	/// cancellation through a token handed to the task, progress handed to the progress handler, and the
	/// completed handler called once (at once when it is set after the end).
	/// </summary>
	internal abstract class TaskAsyncInfo<TResult, TProgress> : IAsyncInfo, IProgress<TProgress>
	{
		private static int _lastId;

		private readonly object _gate = new object();
		private readonly CancellationTokenSource _cancellation = new CancellationTokenSource();
		private bool _completedHandlerSet;
		private bool _completedHandlerCalled;
		private Delegate _completed;
		private Delegate _progress;

		protected TaskAsyncInfo(Func<CancellationToken, IProgress<TProgress>, Task<TResult>> start)
		{
			if (start == null) throw new ArgumentNullException(nameof(start));
			Id = unchecked((uint)Interlocked.Increment(ref _lastId));
			Task<TResult> task;
			try
			{
				task = start(_cancellation.Token, this) ?? System.Threading.Tasks.Task.FromResult(default(TResult));
			}
			catch (OperationCanceledException)
			{
				task = System.Threading.Tasks.Task.FromCanceled<TResult>(_cancellation.IsCancellationRequested ? _cancellation.Token : new CancellationToken(true));
			}
			catch (Exception ex)
			{
				task = System.Threading.Tasks.Task.FromException<TResult>(ex);
			}
			Task = task;
			task.ContinueWith(_ => OnTaskEnded(), CancellationToken.None, TaskContinuationOptions.ExecuteSynchronously, TaskScheduler.Default);
		}

		/// <summary>The task behind this action or operation.</summary>
		public Task<TResult> Task { get; }

		public uint Id { get; }

		public AsyncStatus Status
		{
			get
			{
				switch (Task.Status)
				{
					case TaskStatus.RanToCompletion: return AsyncStatus.Completed;
					case TaskStatus.Canceled: return AsyncStatus.Canceled;
					case TaskStatus.Faulted: return AsyncStatus.Error;
					default: return AsyncStatus.Started;
				}
			}
		}

		public Exception ErrorCode
		{
			get
			{
				if (!Task.IsFaulted) return null;
				var errors = Task.Exception.InnerExceptions;
				return errors.Count == 1 ? errors[0] : Task.Exception;
			}
		}

		public void Cancel()
		{
			try
			{
				_cancellation.Cancel();
			}
			catch (ObjectDisposedException)
			{
			}
		}

		public void Close()
		{
		}

		protected TResult GetResultsCore()
		{
			switch (Task.Status)
			{
				case TaskStatus.RanToCompletion:
					return Task.Result;
				case TaskStatus.Faulted:
				case TaskStatus.Canceled:
					return Task.GetAwaiter().GetResult();
				default:
					throw new InvalidOperationException("The asynchronous operation has not completed yet.");
			}
		}

		protected TDelegate GetCompleted<TDelegate>() where TDelegate : Delegate
		{
			lock (_gate) return (TDelegate)_completed;
		}

		protected void SetCompleted(Delegate handler)
		{
			bool callNow;
			lock (_gate)
			{
				if (_completedHandlerSet) throw new InvalidOperationException("The completed handler can be set only once.");
				_completedHandlerSet = true;
				_completed = handler;
				callNow = Task.IsCompleted && handler != null && !_completedHandlerCalled;
				if (callNow) _completedHandlerCalled = true;
			}
			if (callNow) InvokeCompleted(handler, Status);
		}

		protected TDelegate GetProgress<TDelegate>() where TDelegate : Delegate
		{
			lock (_gate) return (TDelegate)_progress;
		}

		protected void SetProgress(Delegate handler)
		{
			lock (_gate) _progress = handler;
		}

		/// <summary>Calls the completed handler with this object and the final state.</summary>
		protected abstract void InvokeCompleted(Delegate handler, AsyncStatus status);

		/// <summary>Calls the progress handler with this object and the progress value.</summary>
		protected abstract void InvokeProgress(Delegate handler, TProgress value);

		void IProgress<TProgress>.Report(TProgress value)
		{
			Delegate handler;
			lock (_gate) handler = _progress;
			if (handler != null) InvokeProgress(handler, value);
		}

		private void OnTaskEnded()
		{
			Delegate handler;
			lock (_gate)
			{
				handler = _completedHandlerCalled ? null : _completed;
				if (handler != null) _completedHandlerCalled = true;
			}
			if (handler != null) InvokeCompleted(handler, Status);
			_cancellation.Dispose();
		}
	}
}
