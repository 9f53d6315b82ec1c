namespace velneNex.Umbrella.Services.Contract.Persistence
{
	/// <summary>
	/// A state registered with an <see cref="IPersistentStoreProvider"/>, saved when the
	/// application is suspended and given back when it is restored.
	/// </summary>
	public interface IPersistableState
	{
		/// <summary>
		/// Key of the state in the store.
		/// </summary>
		string Id { get; }

		object SaveState();

		void LoadState(object state);
	}
}
