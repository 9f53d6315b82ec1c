// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation;
using Windows.UI.Input;

namespace Windows.UI.Xaml.Input
{
	public sealed class ManipulationCompletedRoutedEventArgs : RoutedEventArgs
	{
		public ManipulationCompletedRoutedEventArgs()
		{
		}

		/// <summary>
		/// Never set, so it keeps its default here; WinRT gives the gesture's total change.
		/// </summary>
		public ManipulationDelta Cumulative { get; }

		public bool Handled { get => HandledCore; set => HandledCore = value; }

		public Point Position { get; internal set; }
	}
}
