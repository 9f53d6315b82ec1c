namespace velneNex.Umbrella.Extensibility
{
	/// <summary>
	/// An extension that can be registered with an extensible object.
	/// </summary>
	public interface IExtension
	{
		/// <summary>
		/// Applies the extension to the target it was registered with.
		/// </summary>
		void ApplyTo(object target);
	}
}
