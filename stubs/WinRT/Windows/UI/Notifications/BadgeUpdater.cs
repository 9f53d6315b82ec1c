// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Notifications
{
	/// <summary>Updates a tile's badge: it keeps the badge shown.</summary>
	public sealed class BadgeUpdater
	{
		internal BadgeUpdater(string tileId)
		{
			TileId = tileId;
		}

		internal string TileId { get; }

		internal BadgeNotification Shown { get; private set; }

		public void Update(BadgeNotification notification) => Shown = notification ?? throw new ArgumentNullException(nameof(notification));

		public void Clear() => Shown = null;
	}
}
