using System;
using System.Collections.ObjectModel;

namespace velneNex.Umbrella.Presentation.Controls.DynamicPivot
{
	/// <summary>
	/// Base viewmodel representing a pivot
	/// </summary>
	public interface IDynamicPivotViewModel
	{
		/// <summary>
		/// If set to any value > -1, this will get used as CurrentItem on the Pivot
		/// </summary>
		int StartingPivotIndex { get; set; }

		/// <summary>
		/// Gets the parent view model.
		/// </summary>
		/// <value>
		/// The parent view model.
		/// </value>
		Light.ViewModelBase ParentViewModel { get; }

		/// <summary>
		/// Gets or sets the current pivot item viewmodel.
		/// </summary>
		/// <value>
		/// The current pivot item.
		/// </value>
		PivotItemViewModel CurrentPivotItem { get; set; }

		/// <summary>
		/// Gets the pivot items viewmodels collection.
		/// </summary>
		/// <value>
		/// The pivot items.
		/// </value>
		ObservableCollection<PivotItemViewModel> PivotItems { get; }

		/// <summary>
		/// Ensures the view model is ready for databinding and execute the <paramref name="onViewModelReady"/> when ready.
		/// </summary>
		/// <param name="controlName">Name of the <see cref="Control"/>.</param>
		/// <param name="itemViewModel">The item view model.</param>
		/// <param name="onViewModelReady">The on view model ready.</param>
		void EnsureViewModelReadyForDatabinding(string controlName, PivotItemViewModel itemViewModel, Action<PivotItemViewModel> onViewModelReady);
	}
}
