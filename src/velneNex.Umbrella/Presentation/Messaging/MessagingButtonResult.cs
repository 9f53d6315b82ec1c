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
		/// <summary>
		/// Save
		/// </summary>
		Save = 14,
		/// <summary>
		/// Discard
		/// </summary>
		Discard = 15,
		/// <summary>
		/// Remove
		/// </summary>
		Remove = 16,
		/// <summary>
		/// Stop
		/// </summary>
		Stop = 17,
		/// <summary>
		/// Submit the action the message is about
		/// </summary>
		SubmitAction = 18,
		/// <summary>
		/// Unpublish
		/// </summary>
		Unpublish = 19,
		/// <summary>
		/// Unpublish the text
		/// </summary>
		UnpublishText = 20,
		/// <summary>
		/// Delete the text
		/// </summary>
		DeleteText = 21,
		/// <summary>
		/// Add a photo
		/// </summary>
		AddPhoto = 22,
		/// <summary>
		/// Remove the photo
		/// </summary>
		RemovePhoto = 23,
		/// <summary>
		/// Add a video
		/// </summary>
		AddVideo = 24,
		/// <summary>
		/// Remove the video
		/// </summary>
		RemoveVideo = 25,
		/// <summary>
		/// First choice of a list of options
		/// </summary>
		Options1 = 30,
		/// <summary>
		/// First custom button
		/// </summary>
		Custom1 = 40,
		/// <summary>
		/// Second custom button
		/// </summary>
		Custom2 = 41,
		/// <summary>
		/// Not specified (same as <see cref="None"/>)
		/// </summary>
		Unspecified = None,
		/// <summary>
		/// Ok (same as <see cref="Ok"/>)
		/// </summary>
		OK = Ok,
	}
}
