namespace velneNex.Umbrella.Builder
{
	/// <summary>
	/// The context of a builder that belongs to an owner.
	/// </summary>
	public class BuilderContext<TOwner> : BuilderContext, IBuilder<TOwner>
	{
		public BuilderContext(TOwner owner)
		{
			Owner = owner;
		}

		public TOwner Owner { get; private set; }
	}
}
