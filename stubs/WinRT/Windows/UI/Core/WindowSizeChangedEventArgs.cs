// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation;

namespace Windows.UI.Core
{
	public sealed class WindowSizeChangedEventArgs
	{
		internal WindowSizeChangedEventArgs(Size size)
		{
			Size = size;
		}

		public Size Size { get; }

		public bool Handled { get; set; }
	}
}
