using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Patterns.Persistence
{
	/// <summary>
	/// Keeps one value of <typeparamref name="T"/> in a store (a file, a setting…).
	/// </summary>
	public interface IDataPersister<T>
	{
		/// <summary>
		/// Reads the stored value; default(T) when nothing is stored.
		/// </summary>
		Task<T> Load(CancellationToken ct);

		/// <summary>
		/// Replaces the stored value.
		/// </summary>
		Task Save(CancellationToken ct, T data);

		/// <summary>
		/// Deletes the stored value; nothing happens when nothing is stored.
		/// </summary>
		Task Remove(CancellationToken ct);

		/// <summary>
		/// Reads the stored value, hands it to <paramref name="updater"/> and stores what it
		/// returns if it committed the context, as one read-modify-write operation. Returns the
		/// stored value: the new one if committed, otherwise the one read.
		/// </summary>
		Task<T> Update(CancellationToken ct, DataPersisterUpdaterWithContext<T> updater);

		/// <summary>
		/// Same as the other Update, with an asynchronous updater.
		/// </summary>
		Task<T> Update(CancellationToken ct, DataPersisterAsyncUpdaterWithContext<T> asyncUpdater);
	}
}
