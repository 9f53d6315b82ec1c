// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;

namespace Windows.UI.StartScreen
{
	/// <summary>A tile pinned by the app: the start screen keeps the tiles pinned, by TileId, for this run.</summary>
	public sealed class SecondaryTile
	{
		private static readonly Dictionary<string, SecondaryTile> _pinned = new Dictionary<string, SecondaryTile>();

		public SecondaryTile()
		{
		}

		public SecondaryTile(string tileId)
		{
			TileId = tileId;
		}

		public string TileId { get; set; }

		public string DisplayName { get; set; }

		public string Arguments { get; set; }

		public Uri LockScreenBadgeLogo { get; set; }

		public bool LockScreenDisplayBadgeAndTileText { get; set; }

		public bool RoamingEnabled { get; set; }

		public SecondaryTileVisualElements VisualElements { get; } = new SecondaryTileVisualElements();

		public static bool Exists(string tileId)
		{
			lock (_pinned) return tileId != null && _pinned.ContainsKey(tileId);
		}

		public static IAsyncOperation<IReadOnlyList<SecondaryTile>> FindAllAsync()
		{
			IReadOnlyList<SecondaryTile> all;
			lock (_pinned) all = _pinned.Values.ToList();
			return AsyncInfo.FromResult(all);
		}

		/// <summary>
		/// Unlike WinRT, which asks the user to confirm the pin, the request pins at once, reports
		/// true and keeps the tile only in memory for this run.
		/// </summary>
		public IAsyncOperation<bool> RequestCreateAsync() => AsyncInfo.FromResult(Pin());

		public IAsyncOperation<bool> RequestCreateAsync(Point invocationPoint) => AsyncInfo.FromResult(Pin());

		public IAsyncOperation<bool> RequestDeleteAsync() => AsyncInfo.FromResult(Unpin());

		public IAsyncOperation<bool> RequestDeleteAsync(Point invocationPoint) => AsyncInfo.FromResult(Unpin());

		private bool Pin()
		{
			if (string.IsNullOrEmpty(TileId)) throw new InvalidOperationException("The tile has no TileId.");
			lock (_pinned) _pinned[TileId] = this;
			return true;
		}

		private bool Unpin()
		{
			lock (_pinned) return TileId != null && _pinned.Remove(TileId);
		}
	}
}
