// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation.Collections;

namespace Windows.UI.Xaml.Controls
{
	internal sealed class VectorChangedEventArgs : IVectorChangedEventArgs
	{
		public VectorChangedEventArgs(CollectionChange change, uint index)
		{
			CollectionChange = change;
			Index = index;
		}

		public CollectionChange CollectionChange { get; }

		public uint Index { get; }
	}
}
