// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Controls.Primitives
{
	public sealed class RangeBaseValueChangedEventArgs : RoutedEventArgs
	{
		internal RangeBaseValueChangedEventArgs(double oldValue, double newValue)
		{
			OldValue = oldValue;
			NewValue = newValue;
		}

		public double OldValue { get; }

		public double NewValue { get; }
	}
}
