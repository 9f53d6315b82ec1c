// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Controls
{
	public class ListView : ListViewBase
	{
		public ListView()
		{
		}

		protected override DependencyObject GetContainerForItemOverride() => new ListViewItem();

		protected override bool IsItemItsOwnContainerOverride(object item) => item is ListViewItem;
	}
}
