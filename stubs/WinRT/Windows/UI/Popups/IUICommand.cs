// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Popups
{
	public interface IUICommand
	{
		string Label { get; set; }

		UICommandInvokedHandler Invoked { get; set; }

		object Id { get; set; }
	}
}
