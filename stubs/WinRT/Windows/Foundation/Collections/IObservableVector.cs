// Part of the stand-in for the Windows Runtime.
using System.Collections.Generic;

namespace Windows.Foundation.Collections
{
	/// <summary>A list that tells listeners about its changes.</summary>
	public interface IObservableVector<T> : IList<T>
	{
		event VectorChangedEventHandler<T> VectorChanged;
	}
}
