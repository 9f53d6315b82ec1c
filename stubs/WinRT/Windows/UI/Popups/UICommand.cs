// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Popups
{
	public sealed class UICommand : IUICommand
	{
		public UICommand()
		{
		}

		public UICommand(string label)
		{
			Label = label;
		}

		public string Label { get; set; }

		public UICommandInvokedHandler Invoked { get; set; }

		public object Id { get; set; }
	}
}
