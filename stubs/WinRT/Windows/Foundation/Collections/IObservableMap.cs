// Part of the stand-in for the Windows Runtime.
using System.Collections.Generic;

namespace Windows.Foundation.Collections
{
	/// <summary>A dictionary that tells listeners about its changes.</summary>
	public interface IObservableMap<K, V> : IDictionary<K, V>
	{
	}
}
