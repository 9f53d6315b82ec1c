// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Devices.Input;
using Windows.Foundation;

namespace Windows.UI.Xaml.Input
{
	public sealed class TappedRoutedEventArgs : RoutedEventArgs
	{
		private readonly Point _position;

		public TappedRoutedEventArgs()
		{
		}

		internal TappedRoutedEventArgs(Point position)
		{
			_position = position;
		}

		public bool Handled { get => HandledCore; set => HandledCore = value; }

		public PointerDeviceType PointerDeviceType { get; internal set; } = PointerDeviceType.Touch;

		public Point GetPosition(UIElement relativeTo) => PointerPositions.Relative(_position, relativeTo);
	}
}
