// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Input
{
	public sealed class InputScopeName : DependencyObject
	{
		public InputScopeName()
		{
		}

		public InputScopeName(InputScopeNameValue nameValue)
		{
			NameValue = nameValue;
		}

		public InputScopeNameValue NameValue { get; set; }
	}
}
