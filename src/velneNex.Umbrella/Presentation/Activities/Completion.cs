/*
 * Tracks a one-shot outcome that moves from running to either completed (with a value) or stopped,
 * runs the callbacks registered for that outcome, and exposes the outcome as the task returned by
 * GetResult. Stop and Complete take the same async lock, then switch the state with a
 * compare-exchange only from Running, so the first caller wins and later calls just log and
 * return. Each one snapshots its callback list, awaits all callbacks together, then sets the
 * result task to cancelled or to the value. If any of these steps throws, the state goes back to
 * Running and the task stays unset, so the transition can be tried again. Callbacks registered
 * after the transition are scheduled directly on the given scheduler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;

namespace velneNex.Umbrella.Presentation.Activities
{
    public class Completion : ICompletion
    {
        /// <summary>
        /// State codes held in _completionState; ToString gives their names for log messages, with
        /// a fallback for any other value.
        /// </summary>
        private static class States
        {
            public const int Running = 0;
            public const int Completed = 200;
            public const int Stopped = 300;

            public static string ToString(int state)
            {
                switch (state)
                {
                    case Running:
                        return "Running";
                    case Completed:
                        return "Completed";
                    case Stopped:
                        return "Stopped";
                    default:
                        return "-- Unknown --";
                }
            }
        }

        /// <summary>
        /// Serializes Stop and Complete, so only one transition and its callbacks run at a time.
        /// </summary>
        private readonly Threading.AsyncLock _resultGate = new Threading.AsyncLock();
        /// <summary>
        /// Backs GetResult: it gets the completion value, or is cancelled on stop.
        /// </summary>
        private readonly TaskCompletionSource<object> _returnValue = new TaskCompletionSource<object>();
        private readonly List<ActionAsync<object>> _completeCallbacks = new List<ActionAsync<object>>();
        private readonly List<ActionAsync> _stopCallbacks = new List<ActionAsync>();
        private readonly IScheduler _callbackScheduler;

        /// <summary>
        /// Read without the async lock by IsFinished and the Register methods; written by
        /// compare-exchange and by the restore in the catch blocks.
        /// </summary>
        private int _completionState;

        public Completion(IScheduler callbackScheduler)
        {
            _callbackScheduler = callbackScheduler;
        }

        public bool IsFinished
        {
            // True as soon as a transition starts, while its callbacks may still be running, and
            // false again if that transition fails and restores Running.
            get { return _completionState != States.Running; }
        }

        public Task<object> GetResult(CancellationToken ct)
        {
            // Returns the same task on every call; it only finishes when a transition succeeds, so
            // awaiting it earlier waits.
            return _returnValue.Task;
        }

        public async Task Stop(CancellationToken ct, bool force = false)
        {
            using (await _resultGate.LockAsync(ct))
            {
                // Only a Running state is replaced, and prestate tells whether this call won; for
                // example, a Stop after a Complete sees Completed and returns.
                var prestate = Interlocked.CompareExchange(ref _completionState, States.Stopped, States.Running);
                if (prestate != States.Running)
                {
                    this.Log().InfoFormat("Try to stop while already in state '{0}'", States.ToString(prestate));
                    return;
                }

                try
                {
                    ActionAsync[] callbacks;
                    // The state is already Stopped when this snapshot is taken under the list
                    // lock, so a concurrent RegisterStopCallback either gets into the snapshot or
                    // sees Stopped and schedules its callback itself.
                    lock (_stopCallbacks) { callbacks = _stopCallbacks.ToArray(); }

                    // If asked to force stop, make callback safe (i.e. log error in case of exception)
                    if (force)
                    {
                        callbacks = callbacks
                            .Select(AsSafe)
                            .ToArray();
                    }

                    // Run all callbacks, even if one failed (aggregate all exceptions)
                    await Task.WhenAll(
                        callbacks
                            .Select(callback => callback(ct)));

                    // Mark properly the task handler returned by GetResult as stopped
                    if (!_returnValue.TrySetCanceled())
                    {
                        throw new InvalidOperationException("** FATAL ** Was already completed/stopped");
                    }
                }
                catch (Exception)
                {
                    // Lets a later Stop or Complete retry; without this the state would stay set
                    // while the GetResult task never finishes.
                    _completionState = prestate; // Restore state
                    throw;
                }
            }
        }

        public IDisposable RegisterStopCallback(ActionAsync callback)
        {
            lock (_stopCallbacks)
            {
                if (_completionState == States.Stopped)
                {
                    // Already stopped: the stored callbacks have been taken, so this one runs on
                    // the scheduler instead of being stored.
                    return _callbackScheduler.ScheduleTask(
                        (ct, _) => callback(ct));
                }
                else
                {
                    _stopCallbacks.Add(callback);
                    return Disposable.Create(() =>
                    {
                        // Removing after Stop has taken its snapshot does not affect that run.
                        lock (_stopCallbacks) { _stopCallbacks.Remove(callback); }
                    });
                }
            }
        }

        public async Task Complete(CancellationToken ct, object returnValue = null)
        {
            using (await _resultGate.LockAsync(ct))
            {
                var prestate = Interlocked.CompareExchange(ref _completionState, States.Completed, States.Running);
                if (prestate != States.Running)
                {
                    this.Log().InfoFormat("Try to complete a while in state '{0}'", States.ToString(prestate));
                    return;
                }

                try
                {
                    ActionAsync<object>[] callbacks;
                    // Same order as in Stop: state first, then the snapshot under the list lock.
                    lock (_completeCallbacks) { callbacks = _completeCallbacks.ToArray(); }

                    // Run all callbacks, even if one failed (aggregate all exceptions)
                    await Task.WhenAll(
                        callbacks
                            .Select(callback => callback(ct, returnValue)));

                    // Mark properly the task handler returned by GetResult as complete
                    if (!_returnValue.TrySetResult(returnValue))
                    {
                        throw new InvalidOperationException("** FATAL ** Was already completed/stopped");
                    }
                }
                catch (Exception)
                {
                    _completionState = prestate; // Restore state
                    throw;
                }
            }
        }

        public IDisposable RegisterCompleteCallback(ActionAsync<object> callback)
        {
            lock (_completeCallbacks)
            {
                if (_completionState == States.Completed)
                {
                    // The state turns Completed before the result is set, so the callback awaits
                    // GetResult to get the value once it exists.
                    return _callbackScheduler.ScheduleTask(
                        async (ct, _) => await callback(ct, await GetResult(ct)));
                }
                else
                {
                    _completeCallbacks.Add(callback);
                    return Disposable.Create(() =>
                    {
                        lock (_completeCallbacks) { _completeCallbacks.Remove(callback); }
                    });
                }
            }
        }

        /// <summary>
        /// Wraps a stop callback so its exception is logged and swallowed; under force this lets
        /// the result be cancelled even when callbacks fail.
        /// </summary>
        private ActionAsync AsSafe(ActionAsync callback)
        {
            return Actions.CreateAsync(async ct =>
            {
                try
                {
                    await callback(ct);
                }
                catch (Exception e)
                {
                    this.Log().Error("Callback invocation thrown an exception", e);
                }
            });
        }
    }
}
