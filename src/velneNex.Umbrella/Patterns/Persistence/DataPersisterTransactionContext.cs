namespace velneNex.Umbrella.Patterns.Persistence
{
	/// <summary>
	/// Handed to an updater during <see cref="IDataPersister{T}.Update(System.Threading.CancellationToken, DataPersisterUpdaterWithContext{T})"/>:
	/// the updater commits it to have its result stored; left uncommitted, the store keeps its value.
	/// </summary>
	public class DataPersisterTransactionContext
	{
		public bool IsCommitted { get; private set; }

		public void Commit()
		{
			IsCommitted = true;
		}
	}
}
