// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.Reactive.Windows.Threading;
using System.Reflection;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.UI.Xaml;

namespace Windows.UI.Core
{
	/// <summary>
	/// The queue of the window's UI thread: one dedicated thread runs the queued handlers, highest priority
	/// first, with a <see cref="SynchronizationContext"/> that posts back to the same queue.
	/// </summary>
	public sealed class CoreDispatcher
	{
		[ThreadStatic]
		private static CoreDispatcher _forCurrentThread;

		private readonly object _gate = new object();
		private readonly Queue<Action>[] _queues = { new Queue<Action>(), new Queue<Action>(), new Queue<Action>(), new Queue<Action>() };
		private readonly Thread _thread;
		private readonly ManualResetEventSlim _stopped = new ManualResetEventSlim(false);
		private bool _stopping;

		internal CoreDispatcher(string name)
		{
			_thread = new Thread(Loop) { IsBackground = true, Name = name };
			_thread.Start();
		}

		/// <summary>The dispatcher whose thread is running this code, or null off UI threads.</summary>
		internal static CoreDispatcher ForCurrentThread => _forCurrentThread;

		public bool HasThreadAccess => Thread.CurrentThread == _thread;

		/// <summary>Set once the dispatcher thread has ended.</summary>
		internal WaitHandle Stopped => _stopped.WaitHandle;

		public IAsyncAction RunAsync(CoreDispatcherPriority priority, DispatchedHandler agileCallback)
		{
			if (agileCallback == null) throw new ArgumentNullException(nameof(agileCallback));
			var done = new TaskCompletionSource<object>(TaskCreationOptions.RunContinuationsAsynchronously);
			Post(priority, () =>
			{
				try
				{
					agileCallback();
					done.TrySetResult(null);
				}
				catch (Exception ex)
				{
					done.TrySetException(ex);
					Application.ReportUnhandled(ex);
				}
			});
			return AsyncInfo.Run(ct => (Task)done.Task);
		}

		public IAsyncAction RunIdleAsync(IdleDispatchedHandler agileCallback)
		{
			if (agileCallback == null) throw new ArgumentNullException(nameof(agileCallback));
			var done = new TaskCompletionSource<object>(TaskCreationOptions.RunContinuationsAsynchronously);
			Post(CoreDispatcherPriority.Idle, () =>
			{
				try
				{
					agileCallback(new IdleDispatchedHandlerArgs(this));
					done.TrySetResult(null);
				}
				catch (Exception ex)
				{
					done.TrySetException(ex);
					Application.ReportUnhandled(ex);
				}
			});
			return AsyncInfo.Run(ct => (Task)done.Task);
		}

		public void ProcessEvents(CoreProcessEventsOption options)
		{
			if (!HasThreadAccess) throw new InvalidOperationException("ProcessEvents must be called on the dispatcher's thread.");
			Action next;
			while ((next = Take(false)) != null)
			{
				next();
				if (options == CoreProcessEventsOption.ProcessOneIfPresent || options == CoreProcessEventsOption.ProcessOneAndAllPending) break;
			}
		}

		/// <summary>Queues <paramref name="action"/>; exceptions it throws go to the caller's own handling.</summary>
		internal void Post(CoreDispatcherPriority priority, Action action)
		{
			lock (_gate)
			{
				if (_stopping) return;
				_queues[1 - (int)priority].Enqueue(action);
				Monitor.Pulse(_gate);
			}
		}

		/// <summary>Runs <paramref name="action"/> on the dispatcher thread and waits for it.</summary>
		internal void Invoke(Action action)
		{
			if (HasThreadAccess)
			{
				action();
				return;
			}
			Exception error = null;
			using (var done = new ManualResetEventSlim(false))
			{
				Post(CoreDispatcherPriority.Normal, () =>
				{
					try { action(); }
					catch (Exception ex) { error = ex; }
					finally { done.Set(); }
				});
				if (WaitHandle.WaitAny(new[] { done.WaitHandle, Stopped }) != 0 && !done.IsSet)
				{
					throw new InvalidOperationException("The dispatcher stopped before the work ran.");
				}
			}
			if (error != null) throw new TargetInvocationException(error);
		}

		/// <summary>Ends the thread once the work queued so far has run.</summary>
		internal void Stop()
		{
			lock (_gate)
			{
				_stopping = true;
				Monitor.Pulse(_gate);
			}
		}

		private Action Take(bool wait)
		{
			lock (_gate)
			{
				while (true)
				{
					foreach (var queue in _queues)
					{
						if (queue.Count > 0) return queue.Dequeue();
					}
					if (_stopping || !wait) return null;
					Monitor.Wait(_gate);
				}
			}
		}

		private void Loop()
		{
			_forCurrentThread = this;
			SynchronizationContext.SetSynchronizationContext(new CoreDispatcherSynchronizationContext(this));
			try
			{
				Action next;
				while ((next = Take(true)) != null)
				{
					try
					{
						next();
					}
					catch (Exception ex)
					{
						Application.ReportUnhandled(ex);
					}
					SynchronizationContext.SetSynchronizationContext(new CoreDispatcherSynchronizationContext(this));
				}
			}
			finally
			{
				_stopped.Set();
			}
		}
	}
}
