using System;
using System.Collections.Generic;

namespace velneNex.Umbrella.Presentation.Navigation
{
	/// <summary>
	/// History of the navigation
	/// </summary>
	public interface INavigationHistory
	{
		/// <summary>
		/// The current request
		/// </summary>
		NavigationRequest Current { get; }

		/// <summary>
		/// The requests in the history
		/// </summary>
		IEnumerable<NavigationRequest> Items { get; }

		/// <summary>
		/// Observes the changes of the history
		/// </summary>
		IObservable<NavigationRequest> ObserveHistoryChanged();
	}
}
