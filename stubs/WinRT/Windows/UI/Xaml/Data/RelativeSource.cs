// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Data
{
	public sealed class RelativeSource : DependencyObject
	{
		public RelativeSource()
		{
		}

		public RelativeSourceMode Mode { get; set; }
	}
}
