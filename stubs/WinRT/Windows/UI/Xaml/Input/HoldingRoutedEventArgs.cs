// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation;
using Windows.UI.Input;

namespace Windows.UI.Xaml.Input
{
	public sealed class HoldingRoutedEventArgs : RoutedEventArgs
	{
		private readonly Point _position;

		public HoldingRoutedEventArgs()
		{
		}

		public HoldingState HoldingState { get; }

		public bool Handled { get => HandledCore; set => HandledCore = value; }

		/// <summary>
		/// _position is never set, so this measures from (0,0); WinRT gives the real hold point.
		/// </summary>
		public Point GetPosition(UIElement relativeTo) => PointerPositions.Relative(_position, relativeTo);
	}
}
