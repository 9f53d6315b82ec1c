/*
 * Recomputes a mosaic panel's placement layout for the given available size.
 */
namespace velneNex.Umbrella.Views.Controls.Mosaic
{
	using Windows.Foundation;

	public interface IManageMosaicPanelPlacementLayout
	{
		void UpdatePlacementLayout(Size availableSize);
	}
}
