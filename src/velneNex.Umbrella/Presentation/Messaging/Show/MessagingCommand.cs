/*
 * Holds one bindable dialog action: its label, the command it runs, and whether pressing it
 * completes or cancels the dialog.
 */
using System.Windows.Input;
using velneNex.Umbrella.Binding;
using velneNex.Umbrella.Services.Messaging;

namespace velneNex.Umbrella.Presentation.Messaging.Show
{
	[Bindable]
	public class MessagingCommand
	{
		public string Text { get; set; }
		public ICommand Command { get; set; }
		public MessagingResult MessagingAction { get; set; }
	}
}
