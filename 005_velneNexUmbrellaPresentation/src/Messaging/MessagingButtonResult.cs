namespace velneNex.Umbrella.Presentation.Messaging
{
	/// <summary>
	/// Button chosen by the user to close a message
	/// </summary>
	public enum MessagingButtonResult
	{
		/// <summary>
		/// None
		/// </summary>
		None = 0,

		/// <summary>
		/// The message was canceled
		/// </summary>
		Canceled = 1,

		/// <summary>
		/// Ok
		/// </summary>
		Ok = 10,

		/// <summary>
		/// Cancel
		/// </summary>
		Cancel = 11,

		/// <summary>
		/// Yes
		/// </summary>
		Yes = 12,

		/// <summary>
		/// No
		/// </summary>
		No = 13,
	}
}
