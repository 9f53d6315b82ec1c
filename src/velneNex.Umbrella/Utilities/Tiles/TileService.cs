/*
 * Pins, unpins and refreshes tiles by running per-type build actions registered through Build and
 * handing the resulting property dictionaries to the tile manager. Build must be called before any
 * pin or update, because GetDefinition and BuildDefinitions read registrations from the builder it
 * creates. Pin and unpin results are pushed into two subjects, which ObserveTileVisibility merges
 * with application visibility changes to re-check whether a given tile is pinned. UpdateTiles
 * gathers a definition for every pinned tile whose type has a registration and rebuilds each one
 * through the manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks; 
using System.Reactive.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Threading.Tasks;
using System.Threading;
using velneNex.Umbrella.Extensions; 
using velneNex.Umbrella.Phone.Utilities.Core.Tiles;
using System.Reactive;
using System.Reactive.Subjects;
using velneNex.Umbrella.WinRT.Utilities.Services.ApplicationState;

using System.Reactive.Disposables;
using velneNex.Umbrella.Concurrency;

namespace velneNex.Umbrella.Utilities.Tiles
{
    public class TileService : ITileService
    {
        private ITileServiceBuilder _tileServiceBuilder;
        private ITileManager _tileManager;
        private IScheduler _backgroundScheduler;
        private IScheduler _dispatcherScheduler;
        private IApplicationStateService _stateService;
        /// <summary>
        /// When true, each tile rebuild forces a garbage collection and waits for finalizers before
        /// the manager builds the tile; the constructor defaults it to true.
        /// </summary>
        private readonly bool _isBackgroundAgent;

        /// <summary>
        /// Fed by PinTileAsync only when the manager reports a tile was created; a plain Subject
        /// replays nothing, so later subscribers miss earlier pins.
        /// </summary>
        private Subject<ITileInstance> _tilePinned = new Subject<ITileInstance>();
        /// <summary>
        /// Fed by UnpinTile once per removed tile, after the manager's removal emits.
        /// </summary>
        private Subject<ITileInstance> _tileUnpinned = new Subject<ITileInstance>(); 

        public TileService(ITileManager tileGenerator, IScheduler background, IScheduler dispatcher, IApplicationStateService stateService = null, bool isBackgroundAgent = true)
        {
            _tileManager = tileGenerator;
            _backgroundScheduler = background;
            _dispatcherScheduler = dispatcher;
 
            _stateService = stateService;
            _isBackgroundAgent = isBackgroundAgent; 
        }

        public void Build(Action<ITileServiceBuilder> builder)
        {
            // A second call throws, so registrations made through the first builder cannot be
            // replaced.
            if (_tileServiceBuilder != null)
            {
                throw new InvalidOperationException("Service has already been built");
            }

            _tileServiceBuilder = new TileServiceBuilder(_tileManager, _backgroundScheduler, _dispatcherScheduler);

            // The caller's action registers tile types on the builder; GetDefinition and
            // BuildDefinitions read these registrations later.
            builder.Invoke(_tileServiceBuilder);
        }

        public IObservable<string> UnpinTile(string tileType, string tileId = null, object attachedElement = null)
        {
            // Emits the id of each removed tile of the given type; a null tileId matches every
            // tile of that type. The unpinned subject fires for a tile only after RemoveTile emits
            // for it.
            return
                _tileManager.GetTiles()
                    .SelectMany(tiles => tiles.Where(t => t.TileType == tileType).ToObservable(Schedulers.Default))
                    .Where(tile => tile != null && (tileId == null || tile.TileId == tileId))
                    .SelectMany(tile => _tileManager.RemoveTile(tile, attachedElement).Select(_ => tile))
                    .Do(tile => _tileUnpinned.OnNext(tile))
                    .Select(tile => tile.TileId);
        }

        public async Task<string[]> UnpinTileAsync(
            CancellationToken ct,
            string tileType,
            string tileId = null,
            object attachedElement = null)
        {
            // ToArray collects every removed id into one array once the unpin sequence completes;
            // an empty array means no tile matched.
            return await UnpinTile(tileType, tileId, attachedElement).ToArray().Take(1).ToTask(ct);
        }

        public IAsyncValue<Unit> UpdateTiles()
        {
            return AsyncValue.FromTask(async ct =>
            {
                // Builds one Updating-mode definition per pinned tile whose type is registered.
                var definitions = await BuildDefinitions(TileBuildingMode.Updating).Take(1).ToTask(ct);

                // The definitions array is flattened on the background scheduler and each
                // definition goes through BuildTile; ToArray makes the task wait until every
                // rebuild has finished.
                var updated = await
                    Observable.Return(definitions, _backgroundScheduler)
                        .SelectMany(x => x)
                        .SelectMany(BuildTile)
                        .ToArray()
                        .ToTask(ct);
            }, _dispatcherScheduler);
        }
 

        public IAsyncValue<bool> PinTile(string tileType, string tileId, object attachedElement = null)
        {
            // Wraps PinTileAsync so it is started on the background scheduler.
            return AsyncValue.FromTask(ct => PinTileAsync(ct, tileType, tileId, attachedElement), _backgroundScheduler);
        }

        public async Task<bool> PinTileAsync(CancellationToken ct, string tileType, string tileId, object attachedElement = null)
        {
            var definition = GetDefinition(tileType, tileId, TileBuildingMode.Creating);

            ITileDefinition tile = await BuildProperties(definition).ToTask(ct);
             
            var created = await _tileManager.BuildTileAsync(ct, tile, attachedElement);

            // Only a successful creation is announced, so ObserveTileVisibility re-checks only
            // after pins the manager accepted.
            if (created)
            {
                _tilePinned.OnNext(tile.Instance);
            }

            return created;
        }
 
        private AsyncTileDefinition GetDefinition(string tileType, string tileId, TileBuildingMode mode)
        {
            // Registrations is backed by a dictionary, so at most one entry can match the key.
            var registration = _tileServiceBuilder.Registrations.FirstOrDefault(r => r.Key == tileType);

            var tileTypeBuilder = new TileTypeBuilder(_tileServiceBuilder, tileType, tileId, mode);

            // The registered action configures the type builder, whose Build then produces the
            // definition holding the pending property value producers.
            registration.Value(tileTypeBuilder);
            
            var definition = tileTypeBuilder.Build();

            return definition;
        }

        private IAsyncValue<ITileDefinition> BuildProperties(AsyncTileDefinition tileDefinition)
        {            
            // Each property's producer is mapped to key/value pairs; Concat subscribes to them one
            // after another in property order, and ToArray waits for all before one dictionary is
            // built. If a producer emits more than one value, ToDictionary throws on the repeated
            // key.
            var propertiesBuilt =
                from results in tileDefinition.Properties.Select(v => v.Value().Select(result => new KeyValuePair<string, object>(v.Key, result))).Concat().ToArray()
                select new TileDefinition(tileDefinition.Instance, results.ToDictionary(p => p.Key, p => p.Value)) as ITileDefinition;

            return propertiesBuilt.AsAsyncValue();
        }

        private async Task<Unit> BuildTile(AsyncTileDefinition asyncDef, CancellationToken ct2)
        {
            var tile = await BuildProperties(asyncDef).ToTask(ct2);
                 
            // Runs after the properties are gathered and before the manager builds the tile.
            Cleanup();

            // Updates pass no attached element to the manager.
            await _tileManager.BuildTile(tile, null).ToTask(ct2);

            return Unit.Default;
        }

        private void Cleanup()
        {
            if (_isBackgroundAgent)
            {
                GC.Collect();
                GC.WaitForPendingFinalizers(); 
            }
        }

        private IAsyncValue<AsyncTileDefinition[]> BuildDefinitions(TileBuildingMode mode)
        {
            // Pairs each pinned tile with its registration by type; tiles of unregistered types
            // get a default pair whose Value is null, which the Where drops.
            var usedTileTypes =
                _tileManager.GetTiles()
                    .SelectMany(tiles => tiles.Select(t => new
                    {
                        Registration = _tileServiceBuilder.Registrations.FirstOrDefault(r => t.TileType == r.Key),
                        TileId = t.TileId
                    }))
                    .Where(r => r.Registration.Value != null);  

            var definitions =
                usedTileTypes.Select(r =>
                {
                    // Each tile gets its own type builder carrying its id, so two pinned tiles of
                    // one type produce two separate definitions.
                    var tileTypeBuilder = new TileTypeBuilder(_tileServiceBuilder, r.Registration.Key, r.TileId, mode);

                    r.Registration.Value(tileTypeBuilder);
                    
                    return tileTypeBuilder.Build();
                })
                .ToArray();

            return definitions.AsAsyncValue();
        }

        public IObservable<bool> ObserveTileVisibility(string tileType, string tileId)
        {
            // Looks for a pinned tile matching both id and type, delivering the answer on the
            // dispatcher scheduler.
            var isPinned = _tileManager.GetTiles().SelectValue(tiles => AsyncValue.Return(tiles.Any(i => i.TileId == tileId && i.TileType == tileType), _dispatcherScheduler));

            // Any pin or unpin triggers a recheck, and each app visibility change triggers two,
            // one at once and one a second later; with no state service only pins and unpins drive
            // it. The stream first emits the current answer.
            return
                _tilePinned
                    .Merge(_tileUnpinned, Schedulers.Default)
                    .SelectUnit()
                    .Merge((_stateService != null ? _stateService.ApplicationVisibilityObservable.SelectUnit() : Observable.Empty<Unit>()).SelectMany(x => Observable.Merge(Observable.Return(x, Schedulers.Default), Observable.Return(x, Schedulers.Default).Delay(TimeSpan.FromSeconds(1), Schedulers.Default), Schedulers.Default)).Finally(() => { }), _backgroundScheduler)
                    .SelectMany(_ => isPinned)
                    .StartWith(isPinned.AsAsyncValue());
        }

        public IAsyncValue<ITileInstance[]> GetPinnedTiles()
        {
            // Passes the manager's result through unchanged.
            return _tileManager.GetTiles();
        }

        public IObservable<ITileInstance> ObserveTilePinned()
        {
            return _tilePinned;
        }

        public IObservable<ITileInstance> ObserveTileUnpinned()
        {
            return _tileUnpinned;
        }
    }
}
