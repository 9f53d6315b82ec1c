/*
 * Builds a message view model whose Caption and Text come from resource keys through
 * Resources().GetString instead of literal strings. Its commands come from the factory passed to
 * the base constructor.
 */
using System;
using System.Collections.Generic;
using velneNex.Umbrella.Presentation.Light;

namespace velneNex.Umbrella.Presentation.Messaging.Show
{
	public class GlobalResourceShowViewModel : ShowViewModel
	{
		public GlobalResourceShowViewModel(string captionKey, string textKey, Func<ShowViewModel, IEnumerable<MessagingCommand>> commandsFactory)
			: base(commandsFactory)
		{
			this.DeclareProperty("Caption", () => this.Resources().GetString(resourceKey: captionKey));
			this.DeclareProperty("Text", () => this.Resources().GetString(resourceKey: textKey));
		}
	}
}
