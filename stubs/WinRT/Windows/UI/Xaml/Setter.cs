// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml
{
	public sealed class Setter : SetterBase
	{
		public Setter()
		{
		}

		public DependencyProperty Property { get; set; }

		public object Value { get; set; }
	}
}
