// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation.Collections;

namespace Windows.UI.Xaml.Data
{
	public interface ICollectionViewGroup
	{
		object Group { get; }
	}
}
