// Part of the stand-in for the Windows Runtime.
using System.Collections.Generic;

namespace Windows.Foundation.Collections
{
	/// <summary>An observable map of named values.</summary>
	public interface IPropertySet : IObservableMap<string, object>, IDictionary<string, object>
	{
	}
}
