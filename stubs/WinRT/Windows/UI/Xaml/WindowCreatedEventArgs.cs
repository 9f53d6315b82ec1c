// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml
{
	public sealed class WindowCreatedEventArgs
	{
		internal WindowCreatedEventArgs(Window window)
		{
			Window = window;
		}

		public Window Window { get; }
	}
}
