// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Windows.UI.Notifications
{
	/// <summary>Updates a tile: it keeps the notifications shown (the last five when queueing is on, else the last one).</summary>
	public sealed class TileUpdater
	{
		private readonly List<TileNotification> _shown = new List<TileNotification>();

		internal TileUpdater(string tileId)
		{
			TileId = tileId;
		}

		internal string TileId { get; }

		internal bool QueueEnabled { get; private set; }

		/// <summary>The notifications the tile shows now, oldest first.</summary>
		internal IReadOnlyList<TileNotification> Shown
		{
			get
			{
				lock (_shown) return _shown.ToArray();
			}
		}

		public void Update(TileNotification notification)
		{
			if (notification == null) throw new ArgumentNullException(nameof(notification));
			lock (_shown)
			{
				if (!QueueEnabled) _shown.Clear();
				_shown.Add(notification);
				while (_shown.Count > 5) _shown.RemoveAt(0);
			}
		}

		public void Clear()
		{
			lock (_shown) _shown.Clear();
		}

		public void EnableNotificationQueue(bool enable) => QueueEnabled = enable;
	}
}
