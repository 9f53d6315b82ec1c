// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation;

namespace Windows.UI.Xaml
{
	public sealed class SizeChangedEventArgs : RoutedEventArgs
	{
		internal SizeChangedEventArgs(Size previousSize, Size newSize)
		{
			PreviousSize = previousSize;
			NewSize = newSize;
		}

		public Size PreviousSize { get; }

		public Size NewSize { get; }
	}
}
