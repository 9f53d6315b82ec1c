namespace velneNex.Umbrella.Views.Activities.Layouting
{
	using velneNex.Umbrella.Views.Activities.Plugins;
	using System.Collections.Generic;

	/// <summary>
	/// Provides a registry for layouts.
	/// </summary>
	/// <remarks>
	/// The registry *SHOULD* be ready as soon the app is started (UI) as soon as <see cref="ILayoutingControllerPlugin"/> 
	/// could start a navigation (and even a url redirect).
	/// </remarks>
	public interface ILayoutRegistry
	{
		/// <summary>
		/// Gets the layout that draws the given activity.
		/// </summary>
		/// <param name="activity">The activity for which we're looking for a matching layout.</param>
		/// <returns>The layout for activity NAVIGATION, or default layout if not found.</returns>
		/// <remarks>
		/// LayoutInfos created by a builder have a default layout, even if the name isn't provided
		/// </remarks>
		LayoutInfos GetLayout(string activity);

		/// <summary>
		/// Gets all registered layouts.
		/// </summary>
		/// <returns>An enumerable containing at least one layout definition.</returns>
		IEnumerable<LayoutInfos> GetLayouts();
	}
}
