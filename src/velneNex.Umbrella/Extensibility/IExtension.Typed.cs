namespace velneNex.Umbrella.Extensibility
{
	/// <summary>
	/// An extension of a given kind of target, applied to the target once registered.
	/// </summary>
	public interface IExtension<in TTarget> : IExtension
	{
		void ApplyTo(TTarget target);
	}
}
