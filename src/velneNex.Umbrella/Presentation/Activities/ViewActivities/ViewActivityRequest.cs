using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace velneNex.Umbrella.Presentation.Activities.ViewActivities
{
	/// <summary>
	/// Creates an activity launching request to be supplied to <see cref="IActivityManager.LaunchActivity"/>.
	/// </summary>
	public class ViewActivityRequest
	{
		/// <summary>
		/// The activity to launch.
		/// </summary>
		public string Activity { get; }

		/// <summary>
		/// The collection of parameters of the activity.
		/// </summary>
		public IDictionary<string, object> Parameters { get; }

		/// <summary>
		/// Creates a new instances of the class <see cref="ViewActivityRequest"/>.
		/// </summary>
		/// <param name="activity">The name of the activity to launch.</param>
		/// <param name="parameters">The parameters of the activity.</param>
		public ViewActivityRequest(string activity, IDictionary<string, object> parameters = null)
		{
			Activity = activity;
			// Parameters are always a read-only wrapper, empty when none are given, so callers
			// never see null. The wrapper is a view over the caller's dictionary, not a copy.
			Parameters = parameters == null ? new ReadOnlyDictionary<string, object>(new Dictionary<string, object>()) : new ReadOnlyDictionary<string, object>(parameters);
		}
	}
}
