using System;
using velneNex.Umbrella.Utilities.Tiles;
using velneNex.Umbrella.WinRT.Utilities.Core.Tiles.Managers;

namespace velneNex.Umbrella.WinRT.Utilities.Core.Tiles.Layouts.WinRTLayout
{
	/// <summary>
	/// Builds the notification
	/// </summary>
	public class WinRTTileNotificationBuilder : IWinRTTileNotificationBuilder
	{
		/// <summary>
		/// The notification index.
		/// </summary>
		private readonly int _notificationIndex;

		/// <summary>
		/// Initializes a new instance of the <see cref="WinRTTileNotificationBuilder" /> class.
		/// </summary>
		/// <param name="builder">The builder.</param>
		/// <param name="notificationIndex">Index of the notification.</param>
		public WinRTTileNotificationBuilder(IWinRTTileBuilder builder, int notificationIndex)
		{
			// The index must match the one used for this notification's layout key, or its
			// settings would be stored under another notification's keys.
			_notificationIndex = notificationIndex;
			Parent = builder;
			// Kept so extensions can reach the property bag; they currently go through
			// Parent.Parent, which is the same object.
			TypeBuilder = builder.Parent;
		}

		/// <summary>
		/// Gets the parent.
		/// </summary>
		/// <value>
		/// The parent.
		/// </value>
		public IWinRTTileBuilder Parent { get; private set; }

		/// <summary>
		/// Gets the type builder.
		/// </summary>
		/// <value>
		/// The type builder.
		/// </value>
		public ITileTypeBuilder TypeBuilder { get; private set; }

		#region IWinRTTileNotificationBuilder Members

		/// <summary>
		/// Gets the index of the notification.
		/// </summary>
		/// <value>
		/// The index of the notification.
		/// </value>
		public int NotificationIndex { get { return _notificationIndex; } }

		#endregion
	}
}
