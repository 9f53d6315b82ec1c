// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation;

namespace Windows.UI.Xaml.Input
{
	public sealed class ManipulationStartedRoutedEventArgs : RoutedEventArgs
	{
		public ManipulationStartedRoutedEventArgs()
		{
		}

		public bool Handled { get => HandledCore; set => HandledCore = value; }

		public Point Position { get; internal set; }
	}
}
