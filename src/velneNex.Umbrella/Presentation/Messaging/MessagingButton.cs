using velneNex.Umbrella.Services.Messaging;

namespace velneNex.Umbrella.Presentation.Messaging
{
	/// <summary>
	/// A button of a message: its text (also the key of its command), the result reported when it
	/// is pressed, and whether pressing it completes or cancels the message.
	/// </summary>
	public abstract class MessagingButton
	{
		/// <summary>
		/// An "OK" button that completes the message with <see cref="MessagingButtonResult.Ok"/>.
		/// </summary>
		public static MessagingButton Ok { get; } = new PresetMessagingButton("OK", MessagingButtonResult.Ok, MessagingResult.Ok);

		/// <summary>
		/// A "Cancel" button that cancels the message with <see cref="MessagingButtonResult.Cancel"/>.
		/// </summary>
		public static MessagingButton Cancel { get; } = new PresetMessagingButton("Cancel", MessagingButtonResult.Cancel, MessagingResult.Cancel);

		public string Text { get; protected set; }

		public MessagingButtonResult Result { get; protected set; }

		public MessagingResult MessagingAction { get; protected set; }

		private sealed class PresetMessagingButton : MessagingButton
		{
			public PresetMessagingButton(string text, MessagingButtonResult result, MessagingResult action)
			{
				Text = text;
				Result = result;
				MessagingAction = action;
			}
		}
	}
}
