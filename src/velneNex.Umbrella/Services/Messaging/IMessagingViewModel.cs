namespace velneNex.Umbrella.Services.Messaging
{
	/// <summary>
	/// The view model of a device message control(like message box, date time picker, time picker, folder picker)
	/// </summary>
	public interface IMessagingViewModel
	{
		/// <summary>
		/// Set by the messaging service so the view model can complete or cancel itself.
		/// </summary>
		IMessagingController Controller { get; set; }
	}
}
