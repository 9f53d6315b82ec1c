using System.Collections.Generic;

namespace velneNex.Umbrella.Presentation.Controls.DynamicPanorama
{
	/// <summary>
	/// Base viewmodel representing a panorama
	/// </summary>
	public interface IDynamicPanoramaViewModel
	{
		/// <summary>
		/// Gets the parent view model.
		/// </summary>
		/// <value>
		/// The parent view model.
		/// </value>
		Light.ViewModelBase ParentViewModel { get; }

		/// <summary>
		/// Gets the panorama items viewmodels collection.
		/// </summary>
		/// <value>
		/// The panorama items.
		/// </value>
		IEnumerable<PanoramaItemViewModel> PanoramaItems { get; }

		/// <summary>
		/// Gets or sets the current panorama item viewmodel.
		/// </summary>
		/// <value>
		/// The current panorama item.
		/// </value>
		PanoramaItemViewModel CurrentPanoramaItem { get; set; }

		/// <summary>
		/// Notifies that a control was added to the visual tree.
		/// </summary>
		/// <param name="controlName">Name of the control.</param>
		/// <param name="itemViewModel">The item view model.</param>
		void NotifyControlAddedToVisualTree(string controlName, PanoramaItemViewModel itemViewModel);
	}
}
