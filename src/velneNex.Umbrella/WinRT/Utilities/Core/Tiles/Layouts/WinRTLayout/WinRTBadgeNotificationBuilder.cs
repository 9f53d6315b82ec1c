using velneNex.Umbrella.Utilities.Tiles;

namespace velneNex.Umbrella.WinRT.Utilities.Core.Tiles.Layouts.WinRTLayout
{
	/// <summary>
	/// Builder of a tile's badge notification; like <see cref="WinRTTileNotificationBuilder"/>,
	/// it stores its settings in the property bag of the tile type it was declared on.
	/// </summary>
	public class WinRTBadgeNotificationBuilder : IWinRTBadgeNotificationBuilder
	{
		public WinRTBadgeNotificationBuilder(IWinRTTileBuilder builder)
		{
			Parent = builder;
			TypeBuilder = builder.Parent;
		}

		public IWinRTTileBuilder Parent { get; private set; }

		public ITileTypeBuilder TypeBuilder { get; private set; }
	}
}
