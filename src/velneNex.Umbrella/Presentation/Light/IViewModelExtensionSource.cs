/*
 * Stores available to a view model extension: a synchronized volatile dictionary, a settable
 * property store, and dynamic properties.
 */
using velneNex.Umbrella.Collections;
using velneNex.Umbrella.Threading;
using System.Collections.Generic;

namespace velneNex.Umbrella.Presentation.Light
{
	public interface IViewModelExtensionSource
	{
		ISynchronizable<IDictionary<string, object>> VolatileStore { get; }

		SynchronizedDictionary<string, object> PropertyStore { get; set; }

		IDynamicProperties DynamicProperties { get; }
	}
}
