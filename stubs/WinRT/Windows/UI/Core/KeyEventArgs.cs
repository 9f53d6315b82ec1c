// Part of the stand-in for the Windows Runtime.
using System;
using Windows.System;

namespace Windows.UI.Core
{
	public sealed class KeyEventArgs
	{
		internal KeyEventArgs(VirtualKey virtualKey)
		{
			VirtualKey = virtualKey;
		}

		public VirtualKey VirtualKey { get; }

		public bool Handled { get; set; }
	}
}
