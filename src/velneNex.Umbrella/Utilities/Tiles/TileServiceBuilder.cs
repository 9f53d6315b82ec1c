/*
 * Collects tile type registrations and shared settings that TileService reads when building tile
 * definitions. Each type name maps to one configuring action, and the upgrade URI mapper reads and
 * writes straight through to the tile manager instead of being stored here.
 */
using velneNex.Umbrella.Phone.Utilities.Core.Tiles;
using System;
using System.Collections.Generic;

namespace velneNex.Umbrella.Utilities.Tiles
{
    internal class TileServiceBuilder : ITileServiceBuilder
    {
        private readonly ITileManager _tileManager;
        private readonly IDictionary<string, Action<ITileTypeBuilder>> _tileRegistrations = new Dictionary<string, Action<ITileTypeBuilder>>();

        public TileServiceBuilder(ITileManager tileManager, System.Reactive.Concurrency.IScheduler backgroundScheduler, System.Reactive.Concurrency.IScheduler dispatcherScheduler)
        {
            _tileManager = tileManager;
            BackgroundScheduler = backgroundScheduler;
            Dispatcher = dispatcherScheduler;
        }

        public void RegisterTileType(string tileType, Action<ITileTypeBuilder> tileBuilder)
        {
            // Dictionary.Add throws ArgumentException when the same tile type is registered twice.
            _tileRegistrations.Add(tileType, tileBuilder);
        }

        public IEnumerable<KeyValuePair<string, Action<ITileTypeBuilder>>> Registrations
        {
            // Returns the live dictionary, so later registrations are visible to anyone already
            // holding it.
            get { return _tileRegistrations; }
        }

        public System.Reactive.Concurrency.IScheduler BackgroundScheduler { get; set; }

        public System.Reactive.Concurrency.IScheduler Dispatcher{get;set;}


        public ITileImageDownloader ImageDownloader { get; set; }


        /// <summary>
        /// No value is kept here; setting it changes the manager passed to the constructor.
        /// </summary>
        public Func<Uri, ITileInstance> UpgradeUriMapper
        {
            get { return _tileManager.UpgradeUriMapper;  }
            set { _tileManager.UpgradeUriMapper = value; }
        }
    }
}
