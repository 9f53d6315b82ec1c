// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Data
{
	public struct LoadMoreItemsResult
	{
		public uint Count;
	}
}
