/*
 * Serves as the view model for a simple message dialog, declaring Caption, Text and Commands as
 * dynamic properties. The Commands factory receives this instance, so the commands it builds can
 * reach Controller and DontAskAgain. The four-argument constructor also declares DontAskAgain with
 * a default value and sets CanPreventAskAgain. Instances built with the other constructors never
 * declare DontAskAgain.
 */
using System;
using System.Collections.Generic;
using velneNex.Umbrella.Services.Messaging;
using velneNex.Umbrella.Presentation.Light;

namespace velneNex.Umbrella.Presentation.Messaging.Show
{
	public class ShowViewModel : ViewModelBase, IMessagingViewModel
	{
		protected ShowViewModel(Func<ShowViewModel, IEnumerable<MessagingCommand>> commandsFactory)
		{
			this.DeclareProperty("Commands", () => commandsFactory(this));
		}

		public ShowViewModel(string caption, string text, Func<ShowViewModel, IEnumerable<MessagingCommand>> commandsFactory)
			: this(commandsFactory)
		{
			this.DeclareProperty("Caption", () => caption);
			this.DeclareProperty("Text", () => text);
		}

		public ShowViewModel(string caption, string text, bool defaultDontShowAgain, Func<ShowViewModel, IEnumerable<MessagingCommand>> commandsFactory)
			: this(caption, text, commandsFactory)
		{
			CanPreventAskAgain = true;
			this.DeclareProperty(() => DontAskAgain, () => defaultDontShowAgain);
		}

		public bool CanPreventAskAgain { get; set; }

		public IMessagingController Controller { get; set; }

		public IDynamicProperty<bool> DontAskAgain { get { return this.GetProperty<bool>("DontAskAgain"); } }
	}
}
