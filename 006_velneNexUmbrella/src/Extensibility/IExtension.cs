namespace velneNex.Umbrella.Extensibility
{
	/// <summary>
	/// An extension that can be registered with an extensible object.
	/// </summary>
	public interface IExtension
	{
	}
}
