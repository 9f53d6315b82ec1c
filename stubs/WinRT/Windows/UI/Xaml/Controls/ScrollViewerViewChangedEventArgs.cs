// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Controls
{
	public sealed class ScrollViewerViewChangedEventArgs
	{
		public ScrollViewerViewChangedEventArgs()
		{
		}

		internal ScrollViewerViewChangedEventArgs(bool isIntermediate)
		{
			IsIntermediate = isIntermediate;
		}

		public bool IsIntermediate { get; }
	}
}
