// Part of the stand-in for the Windows Runtime.
using System;
using Windows.UI.Xaml.Controls.Primitives;

namespace Windows.UI.Xaml.Controls
{
	public class FlipViewItem : SelectorItem
	{
		public FlipViewItem()
		{
		}
	}
}
