using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Patterns.Persistence
{
	/// <summary>
	/// Asynchronous <see cref="DataPersisterUpdaterWithContext{T}"/>.
	/// </summary>
	public delegate Task<T> DataPersisterAsyncUpdaterWithContext<T>(CancellationToken ct, T entity, DataPersisterTransactionContext context);
}
