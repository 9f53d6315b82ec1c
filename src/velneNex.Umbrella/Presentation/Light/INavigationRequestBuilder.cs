/*
 * Builder for a navigation request, holding string parameters, entity parameters and an optional
 * back strategy.
 */
using velneNex.Umbrella.Presentation.Navigation;
using System.Collections.Generic;

namespace velneNex.Umbrella.Presentation.Light
{
	public interface INavigationRequestBuilder
	{
		IDictionary<string, string> Parameters { get; }

		IDictionary<string, object> EntityParameters { get; }

		BackStrategy? BackStrategy { get; set; }
	}
}
