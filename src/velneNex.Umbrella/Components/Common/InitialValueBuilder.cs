/*
 * Specializes the composite task chain so that an owner object travels along it. The builder
 * passes Owner into each task it creates, and the task passes it back into each builder made by
 * Or, so callers can reach the owner at either step. Provider handling and result evaluation come
 * unchanged from the base classes.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Components.Common
{
    public class InitialValueBuilder<TOwner, TValue> : CompositeTaskBuilderBase<InitialValueBuilder<TOwner, TValue>, InitialValueTask<TOwner, TValue>, TValue>
    {
        public TOwner Owner { get; private set; }

        /// <summary>
        /// Uses the base default, an empty provider array with parallel execution allowed.
        /// </summary>
        public InitialValueBuilder(TOwner owner)
        {
            Owner = owner;
        }

        public InitialValueBuilder(TOwner owner, Func<CancellationToken, Task<CompositeTaskResult<TValue>>>[] taskProviders, bool isParallelExecutionAllowed)
            : base(taskProviders, isParallelExecutionAllowed)
        {
            Owner = owner;
        }

        protected override InitialValueTask<TOwner, TValue> CreateTask(Func<CancellationToken, Task<CompositeTaskResult<TValue>>>[] taskProviders, bool isParallelExecutionAllowed)
        {
            return new InitialValueTask<TOwner, TValue>(Owner, taskProviders, isParallelExecutionAllowed);
        }
    }

    public class InitialValueTask<TOwner, TValue> : CompositeTaskBase<InitialValueBuilder<TOwner, TValue>, InitialValueTask<TOwner, TValue>, TValue>
    {
        /// <summary>
        /// The same owner the creating builder held, carried on to builders made by Or.
        /// </summary>
        public TOwner Owner { get; private set; }

        public InitialValueTask(TOwner owner, Func<CancellationToken, Task<CompositeTaskResult<TValue>>>[] taskProviders, bool isParallelExecutionAllowed)
            : base(taskProviders, isParallelExecutionAllowed)
        {
            Owner = owner;
        }

        protected override InitialValueBuilder<TOwner, TValue> CreateBuilder(Func<CancellationToken, Task<CompositeTaskResult<TValue>>>[] taskProviders, bool isParallelExecutionAllowed)
        {
            return new InitialValueBuilder<TOwner, TValue>(Owner, taskProviders, isParallelExecutionAllowed);
        }
    }
}
