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
	}
}
