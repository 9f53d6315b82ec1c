using System.Diagnostics.CodeAnalysis;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using Windows.UI.Notifications;
using Windows.Networking.BackgroundTransfer;
using velneNex.Umbrella.Utilities.Tiles;

namespace velneNex.Umbrella.WinRT.Utilities.Core.Tiles.Layouts.WinRTLayout
{
	/// <summary>
	/// Represents the essentials methods to build badge notifications.
	/// </summary>
	public interface IWinRTBadgeNotificationBuilder
	{
		/// <summary>
		/// Gets the parent builder.
		/// </summary>
		IWinRTTileBuilder Parent { get; }

		/// <summary>
		/// Gets the tile source builder.
		/// </summary>
		velneNex.Umbrella.Utilities.Tiles.ITileTypeBuilder TypeBuilder { get; }
	}
}
