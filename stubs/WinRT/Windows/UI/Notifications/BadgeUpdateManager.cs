// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using Windows.Data.Xml.Dom;

namespace Windows.UI.Notifications
{
	/// <summary>
	/// Unlike WinRT, badges here stay in memory and never reach the Start screen.
	/// </summary>
	public static class BadgeUpdateManager
	{
		private static readonly Dictionary<string, BadgeUpdater> _updaters = new Dictionary<string, BadgeUpdater>();

		public static BadgeUpdater CreateBadgeUpdaterForApplication() => For("App");

		public static BadgeUpdater CreateBadgeUpdaterForSecondaryTile(string tileId) => For(tileId ?? throw new ArgumentNullException(nameof(tileId)));

		public static XmlDocument GetTemplateContent(BadgeTemplateType type) => NotificationTemplates.Badge(type);

		private static BadgeUpdater For(string tileId)
		{
			lock (_updaters)
			{
				if (!_updaters.TryGetValue(tileId, out var updater)) _updaters[tileId] = updater = new BadgeUpdater(tileId);
				return updater;
			}
		}
	}
}
