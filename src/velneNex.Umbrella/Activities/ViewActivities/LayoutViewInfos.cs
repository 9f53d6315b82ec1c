using System;

namespace velneNex.Umbrella.Activities.ViewActivities
{
	/// <summary>
	/// Describes one view of a layout: the activity it shows, the type of the view, and the region
	/// of the layout that hosts it (null when the layout has a single region).
	/// </summary>
	public class LayoutViewInfos
	{
		public LayoutViewInfos(string activity, Type viewType, string region)
		{
			if (activity == null) throw new ArgumentNullException(nameof(activity));
			if (viewType == null) throw new ArgumentNullException(nameof(viewType));

			Activity = activity;
			ViewType = viewType;
			Region = region;
		}

		/// <summary>
		/// Name of the activity shown by the view.
		/// </summary>
		public string Activity { get; }

		/// <summary>
		/// Type of the view (a FrameworkElement with a public parameterless constructor).
		/// </summary>
		public Type ViewType { get; }

		/// <summary>
		/// Name of the region of the layout that hosts the view, if any.
		/// </summary>
		public string Region { get; }

		public override string ToString() => $"{Activity} ({ViewType.Name})";
	}
}
