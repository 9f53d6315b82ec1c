namespace velneNex.Umbrella.Services.Messaging
{
	public interface IMessagingController
	{
		/// <summary>
		/// Complete a async dialog.
		/// </summary>
		void Complete();

		/// <summary>
		/// Close a async dialog without finishing.
		/// </summary>
		void Cancel();
	}
}
