namespace velneNex.Umbrella.Views.Activities.Layouts
{
    using System.Collections.Generic;
    using System.Diagnostics.Contracts;
    using System.Threading;
    using System.Threading.Tasks;

    using velneNex.Umbrella.Extensions;
    using velneNex.Umbrella.Views.Activities.Layouting;
    using velneNex.Umbrella.Views.Services.ViewPresenters;

    /// <summary>
    /// Represents an <see cref="ILayout"/> that provides regions.
    /// </summary>
    public interface IRegionsLayout
	{
		/// <summary>
		/// Gets the managed regions.
		/// </summary>
		/// <returns>An enumeration of regions that are managed by this layout.</returns>
		IEnumerable<Region> GetRegions();

		/// <summary>
		/// Adds a region to the set of visible regions.
		/// </summary>
		/// <param name="ct">A cancellation token.</param>
		/// <param name="region">The region to add to the set.</param>
		/// <returns>A task.</returns>
		Task MakeVisible(CancellationToken ct, IRegion region);
    }
}
