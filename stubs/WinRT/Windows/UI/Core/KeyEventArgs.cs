// Part of the stand-in for the Windows Runtime.
using System;
using Windows.System;

namespace Windows.UI.Core
{
	public sealed class KeyEventArgs
	{
		private KeyEventArgs()
		{
		}

		public VirtualKey VirtualKey { get; }

		public bool Handled { get; set; }
	}
}
