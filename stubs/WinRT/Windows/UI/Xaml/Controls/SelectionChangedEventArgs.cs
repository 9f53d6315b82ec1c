// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;

namespace Windows.UI.Xaml.Controls
{
	public sealed class SelectionChangedEventArgs : RoutedEventArgs
	{
		public SelectionChangedEventArgs(IList<object> removedItems, IList<object> addedItems)
		{
			RemovedItems = removedItems ?? new List<object>();
			AddedItems = addedItems ?? new List<object>();
		}

		public IList<object> AddedItems { get; }

		public IList<object> RemovedItems { get; }
	}
}
