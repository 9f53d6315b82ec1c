namespace velneNex.Umbrella.Presentation.Light
{
	/// <summary>
	/// An <see cref="IExtensionPoint"/> whose extended value is typed.
	/// </summary>
	public interface IExtensionPoint<out T> : IExtensionPoint
	{
		/// <summary>
		/// The extended value.
		/// </summary>
		new T ExtendedValue { get; }
	}
}
