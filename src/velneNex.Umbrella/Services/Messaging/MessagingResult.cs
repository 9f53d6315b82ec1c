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

		// Other names given by the callers to these two results: the dialog was accepted
		// (completed), or closed without accepting (canceled).
		Completed = Complete,
		Accept = Complete,
		Ok = Complete,
		OK = Complete,
		Yes = Complete,
		Continue = Complete,
		Positive = Complete,
		Canceled = Cancel,
		Neutral = Cancel,
	}
}
