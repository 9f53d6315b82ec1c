// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation;

namespace Windows.UI.ViewManagement
{
	public sealed class InputPaneVisibilityEventArgs
	{
		internal InputPaneVisibilityEventArgs(Rect occludedRect)
		{
			OccludedRect = occludedRect;
		}

		public Rect OccludedRect { get; }

		public bool EnsuredFocusedElementInView { get; set; }
	}
}
