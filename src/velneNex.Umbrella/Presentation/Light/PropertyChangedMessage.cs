namespace velneNex.Umbrella.Presentation.Light
{
	/// <summary>
	/// Represents a property change.
	/// </summary>
	public class PropertyChangedMessage
	{
		/// <summary>
		/// Instantiates a new instance of <see cref="PropertyChangedMessage"/>.
		/// </summary>
		/// <param name="source">The source.</param>
		/// <param name="value">The value.</param>
		public PropertyChangedMessage(object source, object value)
		{
			// Neither argument is checked, so either may be null.
			this.Source = source;
			this.Value = value;
		}
		/// <summary>
		/// Gets the source.
		/// </summary>
		/// <value>The source.</value>
		public object Source
		{
			get;
			private set;
		}
		/// <summary>
		/// Gets the value.
		/// </summary>
		/// <value>The value.</value>
		public object Value
		{
			get;
			private set;
		}
	}
}
