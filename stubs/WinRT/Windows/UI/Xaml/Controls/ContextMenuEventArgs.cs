// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Controls
{
	public sealed class ContextMenuEventArgs : RoutedEventArgs
	{
		private ContextMenuEventArgs()
		{
		}

		public double CursorLeft { get; }

		public double CursorTop { get; }

		public bool Handled { get => HandledCore; set => HandledCore = value; }
	}
}
