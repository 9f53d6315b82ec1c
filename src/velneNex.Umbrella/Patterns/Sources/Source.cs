namespace velneNex.Umbrella.Patterns.Sources
{
	/// <summary>
	/// An <see cref="ISource{T}"/> that always gives the value it was created with.
	/// </summary>
	public class Source<T> : ISource<T>
	{
		public Source(T value)
		{
			Value = value;
		}

		public T Value { get; private set; }
	}
}
