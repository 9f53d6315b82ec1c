// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Controls
{
	public sealed class ItemClickEventArgs : RoutedEventArgs
	{
		public ItemClickEventArgs()
		{
		}

		internal ItemClickEventArgs(object clickedItem)
		{
			ClickedItem = clickedItem;
		}

		public object ClickedItem { get; }
	}
}
