namespace velneNex.Umbrella.Threading
{
	/// <summary>
	/// An object whose state is reached under a lock: <see cref="Target"/> is the unprotected state,
	/// to use only inside a scope of <see cref="Lock"/>.
	/// </summary>
	public interface ISynchronizable<T>
	{
		/// <summary>
		/// The protected state itself; to be used only while holding the lock.
		/// </summary>
		T Target { get; }

		/// <summary>
		/// The lock that guards <see cref="Target"/>.
		/// </summary>
		ISynchronizableLock<T> Lock { get; }
	}
}
