namespace velneNex.Umbrella.Patterns.Persistence
{
	/// <summary>
	/// Computes the new value from the stored one (default(T) when nothing is stored); the new
	/// value is stored only if the updater calls <see cref="DataPersisterTransactionContext.Commit"/>.
	/// </summary>
	public delegate T DataPersisterUpdaterWithContext<T>(T entity, DataPersisterTransactionContext context);
}
