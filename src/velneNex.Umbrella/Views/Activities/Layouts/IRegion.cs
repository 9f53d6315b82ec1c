namespace velneNex.Umbrella.Views.Activities.Layouts
{
    using System;
using velneNex.Umbrella.Views.Services.ViewPresenters;
	using System.Diagnostics.Contracts;

	/// <summary>
	/// A region where a <see cref="IRegionPresenter"/> would work.
	/// </summary>
	public interface IRegion
    {
		/// <summary>
		/// Gets the name of this region.
		/// </summary>
        string Name { get; }

		/// <summary>
		/// Gets or sets a value indicating whether this region is the primary region of an <see cref="IRegionsLayout"/>.
		/// </summary>
		/// <remarks>
		/// This is only used by Xaml user interface and <see cref="RegionsLayout"/>.
		/// </remarks>
        bool IsPrimary { get; set; }

		/// <summary>
		/// Gets the underlying presenter.
		/// </summary>
        IViewPresenter Presenter { get; }

        /// <summary>
        /// Gets and observes the state.
        /// </summary>
        /// <returns>An observable of <see cref="RegionState"/>.</returns>
        /// <remarks>
        /// This observable is intended to be used internally. The rxenabled <see cref="RegionState"/> 
        /// will be "hidden" soon. (UI will use CompositeValue -> anyway the implementation is almost ready)
        /// </remarks>
        IObservable<RegionState> GetAndObserveState();
    }

    /// <summary>
    /// Defines the state of a region.
    /// </summary>
    public enum RegionState
    {
		/// <summary>
		/// The region is the primary focus.
		/// </summary>
        Primary = 0,

		/// <summary>
		/// The region is visible but not primary.
		/// </summary>
        Visible,

		/// <summary>
		/// The region is fully hidden (nothing displayed in it).
		/// </summary>
        Hidden
    }
}
