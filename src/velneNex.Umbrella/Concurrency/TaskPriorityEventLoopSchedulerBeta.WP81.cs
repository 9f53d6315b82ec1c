/*
 * Runs scheduled work on a fixed set of runner tasks, each waiting on its own SemaphoreSlim, while
 * the queue and the Run loop live in the base class. EnsureThread creates the semaphores and the
 * runners together. WakeUp then signals the first active idle runner, and a 64-bit map decides
 * which runner indexes count as active. Runners start inside EnsureThread unless auto start is
 * off, in which case Start must be called after EnsureThread. Delayed work runs on
 * ThreadPoolTimer, and exceptions from timer actions go to the error callback.
 */
using System;
using System.Linq;
using System.Reactive.Disposables;
using Windows.System.Threading;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using velneNex.Umbrella.Extensions;
using System.ComponentModel;


namespace velneNex.Umbrella.Concurrency
{
    /// <summary>
    /// Provide a mechanism for prioritizing the work to be scheduled.
    /// It uses long-running Tasks for OS threads.
    /// </summary>
    public sealed class TaskPriorityEventLoopSchedulerBeta : PriorityEventLoopSchedulerBeta
	{
		private Task[] _runners;
		private SemaphoreSlim[] _semaphores;
        private Func<CancellationToken, Action, Task> _taskFactory;
		private readonly Action<Exception> _onError;
		private ushort _degreeOfParallelism;
		/// <summary>
		/// Bit i set means runner i may be woken by WakeUp. All ones makes every runner active, and
		/// the map is only read when there is more than one runner.
		/// </summary>
		private ulong _activeThreadsMap;
        private bool _autoStart;
        /// <summary>
        /// Holds each pending timer until it fires or is disposed. It is locked on itself because
        /// timer callbacks run on thread pool threads.
        /// </summary>
        private List<ThreadPoolTimer> _timers = new List<ThreadPoolTimer>();

		/// <summary>
		/// Initializes a new instance of the <see cref="TaskPriorityEventLoopSchedulerBeta"/> class
		/// </summary>
		/// <param name="onError"><see cref="Action"/> to execute when the error occurs on the runners.</param>
		/// <param name="taskFactory"></param>
		/// <param name="name">The name of the runners.</param>
		/// <param name="degreeOfParallelism">The amount of runner to use.</param>
        /// <param name="autoStart">Start immediatly the runners instead of waiting to a call from Start()</param>
        public TaskPriorityEventLoopSchedulerBeta(Action<Exception> onError, Func<Action, Task> taskFactory = null, string name = null, ushort degreeOfParallelism = 1, bool autoStart = true)
		{
			Name = name ?? "WinRT-TaskPriorityEventLoopSchedulerBeta";
			// A factory that takes only the action is wrapped so the token is dropped. Whichever
			// factory is used must return an unstarted task, since EnsureThread or Start calls
			// Start on it.
			_taskFactory = taskFactory != null ? (ct, a) => taskFactory(a) : (Func<CancellationToken, Action, Task>)DefaultThreadFactory;
			_onError = onError;
			_degreeOfParallelism = degreeOfParallelism;
		    _autoStart = autoStart;
			_activeThreadsMap = ulong.MaxValue;
		}

        /// <summary>
        /// These properties are hidden from editor completion and are set through the fluent
        /// methods in TaskPriorityEventLoopSchedulerBetaExtensions.
        /// </summary>
        public interface ISchedulerBuilder : global::velneNex.Umbrella.Builder.IBuilder
        {
            #region Properties

            [EditorBrowsable(EditorBrowsableState.Never)]
            string NameProperty { get; set; }

            [EditorBrowsable(EditorBrowsableState.Never)]
            ulong InitialActiveThreadsMap { get; set; }

            [EditorBrowsable(EditorBrowsableState.Never)]
            int DegreeOfParallelismProperty { get; set; }

            [EditorBrowsable(EditorBrowsableState.Never)]
            bool AutoStartProperty { get; set; }

            [EditorBrowsable(EditorBrowsableState.Never)]
            bool RunnerYieldingEnabled { get; set; }

            [EditorBrowsable(EditorBrowsableState.Never)]
            Func<CancellationToken, Action, Task> TaskFactoryProperty { get; set; }

            [EditorBrowsable(EditorBrowsableState.Never)]
            Action<Exception> ErrorActionProperty { get; set; }

            #endregion
        }

        private class Builder : ISchedulerBuilder
        {
            private global::velneNex.Umbrella.Builder.BuilderContext _context;

            public Builder(TaskPriorityEventLoopSchedulerBeta owner)
            {
                _context = global::velneNex.Umbrella.Builder.BuilderContext.Create(owner);
                AutoStartProperty = true;
                RunnerYieldingEnabled = true;
                InitialActiveThreadsMap = ulong.MaxValue;
            }

            #region ISchedulerBuilder Members

            public ulong InitialActiveThreadsMap { get; set; }
            
            public string NameProperty { get; set; }

            public int DegreeOfParallelismProperty { get; set; }

            public bool AutoStartProperty { get; set; }

            public Func<CancellationToken, Action, Task> TaskFactoryProperty { get; set; }

            public Action<Exception> ErrorActionProperty { get; set; }

            public bool RunnerYieldingEnabled { get; set; }

            #endregion

            #region Builder Members

            public void AppendBuild(Action action)
            {
                _context.AppendBuildDependency(action);
            }

            /// <summary>
            /// Runs the dependencies appended through AppendBuild first, then passes
            /// ErrorActionProperty to a NotNull validation.
            /// </summary>
            public void Build()
            {
                _context.BuildDependencies();
                ErrorActionProperty.Validation().NotNull("ErrorAction");
            }

            #endregion
        }

        public TaskPriorityEventLoopSchedulerBeta(Func<ISchedulerBuilder, ISchedulerBuilder> selector)
        {
            // The selector may return a different builder from the one it received, and only the
            // returned builder is built and read.
            var builder = selector(new Builder(this));

            builder.Build();

            Name = builder.NameProperty ?? "WinRT-TaskPriorityEventLoopSchedulerBeta";
            _taskFactory = builder.TaskFactoryProperty ?? DefaultThreadFactory;
            _onError = builder.ErrorActionProperty;
            // The int is cast to ushort before clamping to 1..64: 8 stays 8, the default 0 becomes
            // 1, and -1 wraps to 65535 and becomes 64.
            _degreeOfParallelism = Math.Max((ushort)1, Math.Min((ushort)64, (ushort)builder.DegreeOfParallelismProperty));
            _autoStart = builder.AutoStartProperty;
            // With a single runner the map is forced to all ones, so that runner can't start
            // disabled.
            _activeThreadsMap = _degreeOfParallelism == 1 ? ulong.MaxValue : builder.InitialActiveThreadsMap;
            this.RunnerYieldingEnabled = builder.RunnerYieldingEnabled;
        }

        /// <summary>
        /// LongRunning hints that the task should get a dedicated thread. The token is ignored and
        /// the task is returned unstarted.
        /// </summary>
        private static Task DefaultThreadFactory(CancellationToken ct, Action action)
        {
            return new Task(action, TaskCreationOptions.LongRunning);
        }

        /// <summary>
        /// Has no effect when there is only one runner. Enabling sets the bit and signals at once,
        /// with the index capped at the last runner: index 9 with 4 runners signals runner 3.
        /// EnsureThread must have run first, because signalling reads _semaphores.
        /// </summary>
        public void EnableThread(int threadIndex, bool isEnabled)
        {
		    if (_degreeOfParallelism > 1)
		    {
                if (isEnabled)
                {
                    _activeThreadsMap |= (1ul << threadIndex);
                    WakeUpThread(Math.Min(threadIndex, _degreeOfParallelism - 1));
                }
                else
                {
                    _activeThreadsMap &= ~(1ul << threadIndex);
                }
            }
        }

	    public override ushort NumberOfThreads => _degreeOfParallelism;

	    protected override void CleanupThread()
	    {
	        // Not implemented
	    }

        protected override void EnsureThread()
        {
            if (_runners != null)
            {
                return;
            }

            // Each semaphore starts at zero, so a runner waits until WakeUp or EnableThread
            // releases its semaphore.
            _semaphores = Enumerable.Range(0, _degreeOfParallelism).Select(_ => CreateQueueEvent()).ToArray();

            _runners = Enumerable
                .Range(0, _degreeOfParallelism)
	            .Select(index =>
	            {
	                // Each runner captures its own index, so runner i always waits on
	                // _semaphores[i].
	                var thread = _taskFactory(CancellationToken.None, () => Run(_semaphores[index]));
	                if (_autoStart)
	                {
	                    thread.Start();
	                }
	                return thread;
	            })
                .ToArray();
        }

	    private static SemaphoreSlim CreateQueueEvent()
	    {
	        return new SemaphoreSlim(initialCount: 0);
	    }

        /// <summary>
        /// Needs _runners from EnsureThread. With auto start the runners were already started, so
        /// they are only returned here.
        /// </summary>
        public Task[] Start()
        {
            if (!_autoStart)
            {
                foreach (var runner in _runners)
                {
                   runner.Start(); 
                }
            }

            return _runners;
        }

        /// <summary>
        /// Scans from index 0 and releases only the first active runner whose semaphore is at zero,
        /// so lower indexes are preferred. For example, with bit 0 cleared and runner 1 idle,
        /// runner 1 is signalled. If every active runner already has a pending release, nothing is
        /// released.
        /// </summary>
        protected override void WakeUp()
        {
	        for (int index = 0; index < _semaphores.Length; index++)
	        {
	            if (IsActiveThread(index) && WakeUpThread(index))
	            {
                    break; // found worthy thread to wake up
	            }
	        }
        }

        private bool WakeUpThread(int threadIndex)
        {
            var semaphore = _semaphores[threadIndex];
            // Releasing only at zero stops this path from stacking counts on a runner that is
            // already signalled. Returning true makes WakeUp stop scanning.
            if (semaphore.CurrentCount == 0)
            {
                // Not as fast as a call to Set(), but allow to WakeUp all loops at more or less the same time.
                semaphore.Release();
                    
                return true;
            }
               
            return false;
        }

        private bool IsActiveThread(int i)
        {
	        return (_activeThreadsMap & (1ul << i)) != 0;
        }

        protected override void Yield()
        {
            // Not supported on WinRT
        }
        
        /// <summary>
        /// The timer fires once after dueTime and stays in _timers until it fires or the returned
        /// disposable cancels it.
        /// </summary>
        protected override IDisposable BuildTimer(TimeSpan dueTime, Action action)
	    {
	        ThreadPoolTimer timer = null;
	        timer = ThreadPoolTimer.CreateTimer(_ =>
	        {
	            // The outer catch swallows anything thrown by HandleError or by the removal, so no
	            // exception leaves the callback.
	            try
	            {
                    try
                    {
                        action();
                    }
                    catch (Exception e)
                    {
                        HandleError(e);
                    }
                    finally
                    {
                        lock (_timers)
                        {
                            _timers.Remove(timer);
                        }
                    }
                }
                catch { }
            }, dueTime);

            lock (_timers)
            {
                _timers.Add(timer);
            }

            // Disposing cancels the timer and removes it from the list. Errors from either step go
            // to HandleError instead of to the caller.
            return Actions.ToDisposable(() => 
            {
                try
                {
                    timer.Cancel();
                    lock (_timers)
                    {
                        _timers.Remove(timer);
                    }
                }
                catch (Exception e)
                {
                    HandleError(e);
                }
            });
	    }

        private void HandleError(Exception e)
        {
            // The first constructor doesn't require onError, so a null callback means errors are
            // dropped.
            _onError?.Invoke(e);
        }
    }
}
