// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml
{
	public sealed class DependencyPropertyChangedEventArgs
	{
		internal DependencyPropertyChangedEventArgs(DependencyProperty property, object oldValue, object newValue)
		{
			Property = property;
			OldValue = oldValue;
			NewValue = newValue;
		}

		public DependencyProperty Property { get; }

		public object OldValue { get; }

		public object NewValue { get; }
	}
}
