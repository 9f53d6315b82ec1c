// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Input
{
	public sealed class ManipulationStartingRoutedEventArgs : RoutedEventArgs
	{
		public ManipulationStartingRoutedEventArgs()
		{
		}

		public bool Handled { get => HandledCore; set => HandledCore = value; }
	}
}
