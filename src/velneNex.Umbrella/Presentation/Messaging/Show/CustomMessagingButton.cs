/*
 * Defines a button with a caller-chosen label, button result and messaging result. A null label
 * throws ArgumentNullException, and both results default to Ok.
 */
using System;
using velneNex.Umbrella.Services.Messaging;

namespace velneNex.Umbrella.Presentation.Messaging.Show
{
	public sealed class CustomMessagingButton : MessagingButton
	{
		public CustomMessagingButton(string text, MessagingButtonResult result = MessagingButtonResult.Ok, MessagingResult action = MessagingResult.Ok)
		{
			if (text == null) throw new ArgumentNullException(nameof(text));
			Text = text;
			Result = result;
			MessagingAction = action;
		}
	}
}
