namespace velneNex.Umbrella.Patterns.Persistence
{
	/// <summary>
	/// Computes the new value from the stored one (default(T) when nothing is stored); what it
	/// returns is always stored.
	/// </summary>
	public delegate T DataPersisterUpdater<T>(T entity);
}
