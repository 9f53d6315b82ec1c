namespace velneNex.Umbrella.Presentation.PageState
{
	/// <summary>
	/// An object whose values can be read by a query
	/// </summary>
	public interface IIndexable
	{
		/// <summary>
		/// Gets the value for a query
		/// </summary>
		object this[string query] { get; }
	}
}
