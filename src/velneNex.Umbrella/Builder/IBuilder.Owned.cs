namespace velneNex.Umbrella.Builder
{
	/// <summary>
	/// A builder that belongs to another builder or object, its owner.
	/// </summary>
	public interface IBuilder<out TOwner>
	{
		TOwner Owner { get; }
	}
}
