namespace velneNex.Umbrella.Collections
{
	/// <summary>
	/// A value kept in the <see cref="LogicalCallContext"/>. Such values are treated as immutable:
	/// a change stores a new value, so that flows which captured the context keep their snapshot.
	/// </summary>
	public interface ICallContextData
	{
	}
}
