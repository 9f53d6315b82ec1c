// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Controls
{
	public class GridView : ListViewBase
	{
		public GridView()
		{
		}

		protected override DependencyObject GetContainerForItemOverride() => new GridViewItem();

		protected override bool IsItemItsOwnContainerOverride(object item) => item is GridViewItem;
	}
}
