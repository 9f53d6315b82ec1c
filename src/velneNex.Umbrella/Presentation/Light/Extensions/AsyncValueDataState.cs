namespace velneNex.Umbrella.Presentation.Light.Extensions
{
	/// <summary>
	/// State of the data of an <see cref="IAsyncValueViewModel"/>
	/// </summary>
	public enum AsyncValueDataState
	{
		/// <summary>
		/// Not initialized yet
		/// </summary>
		NotInitialized = 0,

		/// <summary>
		/// Initialized
		/// </summary>
		Initialized = 1,

		/// <summary>
		/// Waiting for a value
		/// </summary>
		Waiting = 100,

		/// <summary>
		/// Refreshing while a value is present
		/// </summary>
		Refreshing = 101,

		/// <summary>
		/// A value is present
		/// </summary>
		ValuePresent = 200,

		/// <summary>
		/// The value is empty
		/// </summary>
		Empty = 201,

		/// <summary>
		/// An error occured
		/// </summary>
		Error = 210,

		/// <summary>
		/// Not set yet (same as <see cref="NotInitialized"/>)
		/// </summary>
		NotSet = NotInitialized,

		/// <summary>
		/// First of the waiting states: a refresh, a retrieve from the cache or a fetch is awaited
		/// </summary>
		WaitingForRefreshAndRetrieveAndFetch = Waiting,

		/// <summary>
		/// Loading a value (same as <see cref="Waiting"/>)
		/// </summary>
		Loading = Waiting,

		/// <summary>
		/// A value is pending (same as <see cref="Waiting"/>)
		/// </summary>
		Pending = Waiting,

		/// <summary>
		/// The load was cancelled because a new one was started; first of the completed states
		/// </summary>
		CancelledByNewOne = 190,
	}
}
