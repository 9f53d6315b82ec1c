// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml
{
	public sealed class Setter : SetterBase
	{
		public Setter()
		{
		}

		public Setter(DependencyProperty property, object value)
		{
			Property = property;
			Value = value;
		}

		public DependencyProperty Property { get; set; }

		public object Value { get; set; }
	}
}
