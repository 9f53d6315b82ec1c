// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Controls
{
	public class ScrollContentPresenter : ContentPresenter
	{
		public bool CanHorizontallyScroll { get; set; }

		public bool CanVerticallyScroll { get; set; }
	}
}
