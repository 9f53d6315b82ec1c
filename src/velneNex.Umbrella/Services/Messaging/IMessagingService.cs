/*
 * Shows a plain text message, or a captioned one with commands that returns an IUICommand.
 */
using System.Collections;
using System.Collections.Generic;
using Windows.UI.Popups;

namespace velneNex.Umbrella.Services.Messaging
{
	public interface IMessagingService
	{
		IUICommand Show(string text, string caption, IEnumerable<IUICommand> commands);

		void Show(string text);
	}
}
