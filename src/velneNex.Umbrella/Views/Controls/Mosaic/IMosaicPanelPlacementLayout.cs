/*
 * Recomputes mosaic placement for an available size, starting at startIndex, which defaults to
 * zero.
 */
namespace velneNex.Umbrella.Views.Controls.Mosaic
{
	using Windows.Foundation;

	public interface IMosaicPanelPlacementLayout
	{
		void UpdatePlacementLayout(Size availableSize, int startIndex = 0);
	}
}
