/*
 * Builds a chain of async value providers and runs it to find the first provider that reports a
 * value. A builder's Append copies its provider array plus the new provider into a fresh task. A
 * task's Or hands the same array to a new builder, so Append, Or, Append grows the chain without
 * altering earlier builders or tasks. GetResult runs the providers either one by one or all at
 * once, following the parallel flag carried through every step.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Components.Common
{
    /// <summary>
    /// Pairs a value with a flag telling whether a provider produced one. The default has HasValue
    /// false and Value at its type default, and GetResult returns it when no provider yields.
    /// </summary>
    public struct CompositeTaskResult<T>
    {
        public T Value { get; set; }

        public bool HasValue { get; set; }
    }


    public abstract class CompositeTaskBuilderBase<TBuilder, TTask, TResult>
        : ICompositeTaskBuilder<TBuilder, TTask, TResult>
        where TBuilder : ICompositeTaskBuilder<TBuilder, TTask, TResult>
        where TTask : ICompositeTask<TBuilder, TTask, TResult>
    {
        /// <summary>
        /// Starts with an empty provider array and with parallel execution allowed.
        /// </summary>
        protected CompositeTaskBuilderBase() : this(new Func<CancellationToken, Task<CompositeTaskResult<TResult>>>[0], true) { }

        protected CompositeTaskBuilderBase(Func<CancellationToken, Task<CompositeTaskResult<TResult>>>[] taskProviders, bool isParallelExecutionAllowed)
        {
            TaskProviders = taskProviders;
            IsParallelExecutionAllowed = isParallelExecutionAllowed;
        }

        protected abstract TTask CreateTask(Func<CancellationToken, Task<CompositeTaskResult<TResult>>>[] taskProviders, bool isParallelExecutionAllowed);

        protected bool IsParallelExecutionAllowed { get; set; }

        protected Func<CancellationToken, Task<CompositeTaskResult<TResult>>>[] TaskProviders { get; set; }

        public TTask Append(Func<CancellationToken, Task<CompositeTaskResult<TResult>>> taskProvider)
        {
            // Example: with two providers, a new array of 3 gets copies at 0 and 1 and the new
            // provider at index 2. The old array stays unchanged, so this builder and any task
            // already made from it keep their chains.
            var length = TaskProviders.Length;

            var newTaskProviders = new Func<CancellationToken, Task<CompositeTaskResult<TResult>>>[length + 1];
            System.Array.Copy(TaskProviders, newTaskProviders, length);

            newTaskProviders[length] = taskProvider;

            return CreateTask(newTaskProviders, IsParallelExecutionAllowed);
        }
    }

    public class CompositeTaskBuilder<T> : CompositeTaskBuilderBase<CompositeTaskBuilder<T>, CompositeTask<T>, T>
    {
        public CompositeTaskBuilder() { }
        
        internal CompositeTaskBuilder(Func<CancellationToken, Task<CompositeTaskResult<T>>>[] taskProviders, bool isParallelExecutionAllowed) : base(taskProviders, isParallelExecutionAllowed) { }

        protected override CompositeTask<T> CreateTask(Func<CancellationToken, Task<CompositeTaskResult<T>>>[] taskProviders, bool isParallelExecutionAllowed)
        {
            return new CompositeTask<T>(taskProviders, isParallelExecutionAllowed);
        }
    }

    public class CompositeTask<T> : CompositeTaskBase<CompositeTaskBuilder<T>, CompositeTask<T>, T>
    {
        public CompositeTask(Func<CancellationToken, Task<CompositeTaskResult<T>>>[] taskProviders, bool isParallelExecutionAllowed)
            : base(taskProviders, isParallelExecutionAllowed) { }

        protected override CompositeTaskBuilder<T> CreateBuilder(Func<CancellationToken, Task<CompositeTaskResult<T>>>[] taskProviders, bool isParallelExecutionAllowed)
        {
            return new CompositeTaskBuilder<T>(taskProviders, isParallelExecutionAllowed);
        }
    }

    public abstract class CompositeTaskBase<TBuilder, TTask, TResult> : ICompositeTask<TBuilder, TTask, TResult>
        where TBuilder : ICompositeTaskBuilder<TBuilder, TTask, TResult>
    {
        private readonly Func<CancellationToken, Task<CompositeTaskResult<TResult>>>[] _taskProviders;

        public bool IsParallelExecutionAllowed { get; set; }

        protected CompositeTaskBase(Func<CancellationToken, Task<CompositeTaskResult<TResult>>>[] taskProviders, bool isParallelExecutionAllowed)
        {
            _taskProviders = taskProviders;
            IsParallelExecutionAllowed = isParallelExecutionAllowed;
        }
        
        /// <summary>
        /// Passes the array reference itself. Sharing it works because Append only reads and copies
        /// it and never writes into it.
        /// </summary>
        public TBuilder Or()
        {
            return CreateBuilder(_taskProviders, IsParallelExecutionAllowed);
        }

        protected abstract TBuilder CreateBuilder(Func<CancellationToken, Task<CompositeTaskResult<TResult>>>[] taskProviders, bool isParallelExecutionAllowed);

        public async Task<CompositeTaskResult<TResult>> GetResult(CancellationToken ct)
        {
            // Parallel mode starts every provider before awaiting any, then awaits them in
            // appended order, so the earliest-appended provider with a value wins even if a later
            // one finishes first. Sequential mode starts each provider only after the previous one
            // returned no value.
            if (IsParallelExecutionAllowed)
            {
                // Providers receive the linked token rather than ct, and the source is disposed
                // when the method leaves this block, including on an early return.
                using (var cts = CancellationTokenSource.CreateLinkedTokenSource(ct))
                {
                    var tasks = new List<Task<CompositeTaskResult<TResult>>>(_taskProviders.Length);

                    foreach (var taskProvider in _taskProviders)
                    {
                        // A cancelled ct stops further providers from starting and throws
                        // OperationCanceledException.
                        ct.ThrowIfCancellationRequested();

                        tasks.Add(taskProvider(cts.Token));
                    }

                    foreach (var task in tasks)
                    {
                        ct.ThrowIfCancellationRequested();

                        // An exception from a provider propagates out of GetResult and ends the
                        // scan of later results.
                        var result = await task.ConfigureAwait(false);
                        if (result.HasValue)
                            return result;
                    }
                }
            }
            else
            {
                // Each provider gets ct directly, and the next one is not started until this one's
                // result is known.
                foreach (var taskProvider in _taskProviders)
                {
                    ct.ThrowIfCancellationRequested();

                    var result = await taskProvider(ct).ConfigureAwait(false);
                    if (result.HasValue)
                        return result;
                }
            }

            // Reached when there are no providers or when none of them set HasValue.
            return default(CompositeTaskResult<TResult>);
        }
    }
}
