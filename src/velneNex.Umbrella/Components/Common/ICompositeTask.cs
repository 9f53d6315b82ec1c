/*
 * Declares the two halves of the chaining cycle: a builder's Append produces a task, a task's Or
 * returns a builder, and GetResult evaluates the chain.
 */
using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Components.Common
{
    public interface ICompositeTaskBuilder<out TBuilder, out TTask, TResult>
        where TBuilder : ICompositeTaskBuilder<TBuilder, TTask, TResult>
    {
        TTask Append(System.Func<CancellationToken, Task<CompositeTaskResult<TResult>>> taskProvider);
    }

    public interface ICompositeTask<out TBuilder, out TTask, TResult>
        where TBuilder : ICompositeTaskBuilder<TBuilder, TTask, TResult>
    {
        TBuilder Or();

        Task<CompositeTaskResult<TResult>> GetResult(CancellationToken ct);
    }
}
