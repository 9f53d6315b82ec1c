// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;

namespace Windows.UI.Xaml.Input
{
	public sealed class InputScope : DependencyObject
	{
		public InputScope()
		{
		}

		public IList<InputScopeName> Names { get; } = new List<InputScopeName>();
	}
}
