using System.Collections.Generic;
using Windows.Foundation;

namespace velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.Mosaic
{
	/// <summary>
	/// Interface to alter the calculation of the strategy.
	/// </summary>
	public interface IMosaicPanelConfiguration
	{
		/// <summary>
		/// Initialize.
		/// </summary>
		/// <param name="strategy">The strategy</param>
		void Init(MosaicStrategy strategy);

		/// <summary>
		/// Measure the item with the varying span size.
		/// </summary>
		/// <param name="baseItemSize">The default span size.</param>
		/// <param name="wrappingAxisLength">The available width</param>
		/// <param name="viewPortSize">The size of the viewport</param>
		/// <returns>The measured span size.</returns>
		WrappedItemSize GetItemSize(WrappedItemSize baseItemSize, double wrappingAxisLength, Size viewPortSize);

		/// <summary>
		/// Gets the list of spanning defintiions that will be used in the calculation of the layout. Use to replace the default spanning definition.
		/// </summary>
		/// <param name="baseSpanningDefinitions">The default set of spanning definitions.</param>
		/// <returns>The new set of spanning definitions.</returns>
		IList<SpanningDefinition> GetSpanningDefinitions(IList<SpanningDefinition> baseSpanningDefinitions);

		/// <summary>
		/// Limit or modify the slot that are accepted to layout cells.
		/// </summary>
		/// <param name="baseConstraints">The base constraints.</param>
		/// <param name="line">The zero-based index of the line.</param>
		/// <returns>The new set of constraints.</returns>
		IList<Cell> GetLayoutConstraints(IList<Cell> baseConstraints, int line);
	}
}
