/*
 * Holds one horizontal and one vertical placement layout for the same panel, built once in the
 * constructor, and passes each layout update to the one that matches the panel's current
 * orientation.
 */
namespace velneNex.Umbrella.Views.Controls.Mosaic
{
	using Windows.Foundation;
	using Windows.UI.Xaml.Controls;

	public class MosaicPanelPlacementLayoutManager : IManageMosaicPanelPlacementLayout
    {

		private MosaicPanel _mosaicPanel;

		private HorizontalMosaicPanelUpdatePlacementLayout horizontalMosaicPanelUpdatePlacementLayout;

		private VerticalMosaicPanelUpdatePlacementLayout verticalMosaicPanelUpdatePlacementLayout;

		public MosaicPanelPlacementLayoutManager(MosaicPanel mosaicPanel)
		{
			_mosaicPanel = mosaicPanel;
			horizontalMosaicPanelUpdatePlacementLayout = new HorizontalMosaicPanelUpdatePlacementLayout(mosaicPanel);
			verticalMosaicPanelUpdatePlacementLayout = new VerticalMosaicPanelUpdatePlacementLayout(mosaicPanel);
		}

		public void UpdatePlacementLayout(Size availableSize)
		{
			// Orientation is read on every call, so a change takes effect at the next update. Each
			// update starts placement from index 0.
			var currentOrientation = _mosaicPanel.Orientation;
			if (currentOrientation == Orientation.Vertical)
			{
			    verticalMosaicPanelUpdatePlacementLayout.UpdatePlacementLayout(availableSize, 0);
			}
			else if (currentOrientation == Orientation.Horizontal)
			{
				horizontalMosaicPanelUpdatePlacementLayout.UpdatePlacementLayout(availableSize, 0);
			}
		}
	}
}
