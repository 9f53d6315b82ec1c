using System.Collections.ObjectModel;

namespace velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.Mosaic
{
	/// <summary>
	/// The configurations of a mosaic strategy, applied in order.
	/// </summary>
	public class MosaicPanelConfigurationCollection : Collection<IMosaicPanelConfiguration>
	{
	}
}
