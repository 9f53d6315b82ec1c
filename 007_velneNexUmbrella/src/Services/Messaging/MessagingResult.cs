namespace velneNex.Umbrella.Services.Messaging
{
	/// <summary>
	/// Provides result that a messaging view-model gives back
	/// </summary>
	public enum MessagingResult
	{
		/// <summary>
		/// Accept
		/// </summary>
		Complete,
		/// <summary>
		/// Close without accepting.
		/// </summary>
		Cancel,
	}
}
