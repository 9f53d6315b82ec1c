// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation;

namespace Windows.UI.Xaml.Input
{
	public sealed class RightTappedRoutedEventArgs : RoutedEventArgs
	{
		private readonly Point _position;

		public RightTappedRoutedEventArgs()
		{
		}

		public bool Handled { get => HandledCore; set => HandledCore = value; }

		/// <summary>
		/// _position is never set, so this measures from (0,0); WinRT gives the real tap point.
		/// </summary>
		public Point GetPosition(UIElement relativeTo) => PointerPositions.Relative(_position, relativeTo);
	}
}
