// Part of the stand-in for the Windows Runtime.
using System;
using Windows.UI.Xaml.Controls.Primitives;

namespace Windows.UI.Xaml.Controls
{
	public class FlipView : Selector
	{
		public FlipView()
		{
		}

		protected override DependencyObject GetContainerForItemOverride() => new FlipViewItem();

		protected override bool IsItemItsOwnContainerOverride(object item) => item is FlipViewItem;
	}
}
