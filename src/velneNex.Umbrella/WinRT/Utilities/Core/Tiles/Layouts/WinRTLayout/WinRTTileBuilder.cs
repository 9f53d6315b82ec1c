using System;
using System.Collections.Generic;
using System.Linq;
using velneNex.Umbrella.Utilities.Tiles;
using velneNex.Umbrella.WinRT.Utilities.Core.Tiles.Managers;
using Windows.UI;
using Windows.UI.Notifications;
using Windows.UI.StartScreen;
using TileNotificationBuilder = velneNex.Umbrella.WinRT.Utilities.Core.Tiles.Layouts.WinRTLayout.WinRTTileNotificationBuilder;

namespace velneNex.Umbrella.WinRT.Utilities.Core.Tiles.Layouts.WinRTLayout
{
	/// <summary>
	/// Builds the tile.
	/// </summary>
	public class WinRTTileBuilder : IWinRTTileBuilder
	{
		/// <summary>
		/// The parent builder.
		/// </summary>
		private readonly ITileTypeBuilder _parentBuilder;

		/// <summary>
		/// Tile notification templates.
		/// </summary>
		private readonly IList<TileTemplateType> _templates = new List<TileTemplateType>();

		/// <summary>
		/// Initializes a new instance of the <see cref="WinRTTileBuilder" /> class.
		/// </summary>
		/// <param name="parentBuilder">The parent builder.</param>
		public WinRTTileBuilder(ITileTypeBuilder parentBuilder)
		{
			// All settings go into the parent builder's property bag; this builder only tracks the
			// declared templates.
			_parentBuilder = parentBuilder;
			// The list itself is stored, not its count, so later declarations are visible through
			// this property without re-adding it.
			Parent.AddProperty("NotificationsCount", _templates);
		}

		#region Implementation of ITileTypeBuilder

		public ITileTypeBuilder Parent { get { return _parentBuilder; } }

		#endregion

		#region IWinRTTileBuilder Members

		/// <summary>
		///   Declares the tile notification.
		/// </summary>
		/// <param name="tileNotificationTemplateType"> Type of the tile notification template. </param>
		/// <returns> Tile Notification Builder. </returns>
		/// <see
		///   cref="http://msdn.microsoft.com/en-us/library/windows/desktop/bg124253.aspx" />
		public IWinRTTileBuilder DeclareNotification(TileTemplateType tileNotificationTemplateType, Func<IWinRTTileNotificationBuilder, IWinRTTileNotificationBuilder> tnb)
        {
            // Indexes are one-based and follow declaration order: the first notification is 1, the
            // second 2.
            var index = _templates.Count() + 1;
            var tileBuilder = new TileNotificationBuilder(this, index);
            // Keys are prefixed with the index, so the first notification's layout is stored under
            // "1_TileNotification.Layout".
            Parent.AddProperty(index + "_TileNotification.Layout", tileNotificationTemplateType);
            // The callback runs before the template is added, so every property it sets carries
            // the same index as the layout.
            tnb(tileBuilder);
			// Adding the template last moves the count on; the next declaration then takes the
			// next index.
			_templates.Add(tileNotificationTemplateType);
			return this;
		}

        /// <summary>
        /// Declares the badge notification.
        /// </summary>
        /// <param name="badgeTemplateType">Type of the badge notification template.</param>
        /// <param name="bnb">Badge Notification Builder</param>
        /// <returns> Tile Builder. </returns>
        public IWinRTTileBuilder DeclareBadgeNotification(BadgeTemplateType badgeTemplateType, Func<IWinRTBadgeNotificationBuilder, IWinRTBadgeNotificationBuilder> bnb)
        {
            // Only one badge layout key exists, so a later badge declaration replaces the earlier
            // layout.
            var badgeBuilder = new WinRTBadgeNotificationBuilder(this);
            Parent.AddProperty(TileProperties.BadgeNotificationLayout, badgeTemplateType);
            bnb(badgeBuilder);
            return this;
        }

		#endregion
	}
}
