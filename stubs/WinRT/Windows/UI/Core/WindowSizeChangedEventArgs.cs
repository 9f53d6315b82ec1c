// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation;

namespace Windows.UI.Core
{
	public sealed class WindowSizeChangedEventArgs
	{
		private WindowSizeChangedEventArgs()
		{
		}

		public Size Size { get; }

		public bool Handled { get; set; }
	}
}
