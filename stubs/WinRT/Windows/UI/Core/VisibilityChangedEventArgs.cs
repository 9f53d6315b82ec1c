// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Core
{
	public sealed class VisibilityChangedEventArgs
	{
		internal VisibilityChangedEventArgs(bool visible)
		{
			Visible = visible;
		}

		public bool Visible { get; }

		public bool Handled { get; set; }
	}
}
