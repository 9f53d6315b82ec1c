// Part of the stand-in for the Windows Runtime.
using System;
using Windows.System;

namespace Windows.UI.Xaml.Input
{
	public sealed class KeyRoutedEventArgs : RoutedEventArgs
	{
		private KeyRoutedEventArgs()
		{
		}

		public VirtualKey Key { get; }

		public bool Handled { get => HandledCore; set => HandledCore = value; }
	}
}
