// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using Windows.Data.Xml.Dom;

namespace Windows.UI.Notifications
{
	/// <summary>
	/// Unlike WinRT, updates here stay in memory and never reach the Start screen.
	/// </summary>
	public static class TileUpdateManager
	{
		private static readonly Dictionary<string, TileUpdater> _updaters = new Dictionary<string, TileUpdater>();

		public static TileUpdater CreateTileUpdaterForApplication() => For("App");

		public static TileUpdater CreateTileUpdaterForSecondaryTile(string tileId) => For(tileId ?? throw new ArgumentNullException(nameof(tileId)));

		public static XmlDocument GetTemplateContent(TileTemplateType type) => NotificationTemplates.Tile(type);

		private static TileUpdater For(string tileId)
		{
			lock (_updaters)
			{
				if (!_updaters.TryGetValue(tileId, out var updater)) _updaters[tileId] = updater = new TileUpdater(tileId);
				return updater;
			}
		}
	}
}
