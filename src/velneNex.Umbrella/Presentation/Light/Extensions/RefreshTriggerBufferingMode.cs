namespace velneNex.Umbrella.Presentation.Light.Extensions
{
	/// <summary>
	/// Buffering mode of refresh triggers
	/// </summary>
	public enum RefreshTriggerBufferingMode
	{
		/// <summary>
		/// Page
		/// </summary>
		Page = 0,

		/// <summary>
		/// Gate
		/// </summary>
		Gate = 1,

		/// <summary>
		/// Triggers raised while the page is unloaded are buffered, the last one substituting the
		/// others when the page is loaded again (same as <see cref="Page"/>)
		/// </summary>
		Substitution = Page,
	}
}
