// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml
{
	public sealed class DataContextChangedEventArgs
	{
		internal DataContextChangedEventArgs(object newValue)
		{
			NewValue = newValue;
		}

		public object NewValue { get; }

		public bool Handled { get; set; }
	}
}
