namespace velneNex.Umbrella.Presentation.StructuredContent
{
	/// <summary>
	/// Builder of a structured content field bound to a property of type <typeparamref name="T"/>;
	/// the typed rules (custom rules) are added through it.
	/// </summary>
	public interface IStructuredContentFieldBuilder<T>
		: IStructuredContentFieldBuilder
	{
	}
}
