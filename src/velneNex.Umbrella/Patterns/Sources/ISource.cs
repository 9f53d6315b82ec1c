namespace velneNex.Umbrella.Patterns.Sources
{
	/// <summary>
	/// Something that gives a value of <typeparamref name="T"/> on demand.
	/// </summary>
	public interface ISource<out T>
	{
		T Value { get; }
	}
}
