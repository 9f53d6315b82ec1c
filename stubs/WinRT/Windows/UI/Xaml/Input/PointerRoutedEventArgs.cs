// Part of the stand-in for the Windows Runtime.
using System;
using Windows.UI.Input;

namespace Windows.UI.Xaml.Input
{
	public sealed class PointerRoutedEventArgs : RoutedEventArgs
	{
		private PointerRoutedEventArgs()
		{
		}

		private readonly PointerPoint _point;

		/// <summary>
		/// Never set, so null here; WinRT gives the pointer the input came from.
		/// </summary>
		public Pointer Pointer { get; }

		public bool Handled { get => HandledCore; set => HandledCore = value; }

		public PointerPoint GetCurrentPoint(UIElement relativeTo)
			=> new PointerPoint(_point.PointerId, PointerPositions.Relative(_point.RawPosition, relativeTo), _point.RawPosition, _point.Properties);
	}
}
