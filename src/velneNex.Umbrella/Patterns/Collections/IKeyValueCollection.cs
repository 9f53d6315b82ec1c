namespace velneNex.Umbrella.Patterns.Collections
{
	/// <summary>
	/// Marks a collection whose items are reached by key. No member is asked of it by the code
	/// that names it (a type alias in the views), so it declares none.
	/// </summary>
	public interface IKeyValueCollection
	{
	}
}
