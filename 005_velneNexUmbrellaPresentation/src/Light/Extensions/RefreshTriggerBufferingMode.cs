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
	}
}
