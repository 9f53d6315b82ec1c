/*
 * Pins, updates, lists and unpins Windows Start screen tiles from tile definitions, running
 * platform calls on the given scheduler. Building a tile checks the installed tiles, creates a
 * SecondaryTile from the definition's properties and asks the user to pin it, then sends tile and
 * badge notifications when the result is true. Tile ids and arguments are encoded as query-style
 * strings, and reading tiles back parses those strings into type and id pairs. The legacy flag
 * chosen at construction must match the one used when the tiles were pinned, or lookups, updates
 * and removals build ids that differ from the pinned ones.
 */
namespace velneNex.Umbrella.WinRT.Utilities.Core.Tiles.Managers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Windows.UI;
    using Windows.UI.StartScreen;
    using Windows.UI.Notifications;
    using Windows.Foundation;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;
    using Windows.UI.Xaml.Media;
    using velneNex.Umbrella.Utilities.Tiles;
    using velneNex.Umbrella.Extensions;
    using velneNex.Umbrella.Views.Extensions;
    using velneNex.Umbrella.Phone.Utilities.Core.Tiles.Extensions;
    using System.Reactive.Concurrency;
    using System.Collections;
    using System.Reactive.Linq;
    using System.Reactive.Threading.Tasks;
    using System.Reactive;
    using System.Diagnostics.CodeAnalysis;
    using velneNex.Umbrella.WinRT.Utilities.Core.Managers;    

    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Framework-level code")]
    public class WinRTTileManager : ITileManager
    {
        /// <summary>
        /// Turns one notification's property dictionaries into the tile notification passed to the
        /// tile updater.
        /// </summary>
        readonly IWinRTTileNotificationProvider _winRtTileNotificationProvider;
        readonly IWinRTBadgeNotificationProvider _winRtBadgeNotificationProvider;
        /// <summary>
        /// Scheduler that every platform call in this class is dispatched through.
        /// </summary>
        readonly IScheduler _dispatcher;
        /// <summary>
        /// True unless legacy mode was requested; it picks both the id format and whether arguments
        /// are wrapped.
        /// </summary>
        readonly bool _ensureValidTileIds;

        /// <summary>
        /// Legacy id, e.g. "tileType=Photo&amp;tileId=a b", with the id kept unescaped.
        /// </summary>
        private const string LegacyTileIdFormat = "tileType={0}&tileId={1}";
        private const string LegacyTileTypeParameter = "tileType";
        private const string LegacyTileIdParameter = "tileId";
        /// <summary>
        /// Current id format; the id part is escaped and the whole string is cut to 64 characters.
        /// </summary>
        private const string TileIdFormat = "type={0}&id={1}";
        private const string TileTypeParameter = "type";
        private const string TileIdParameter = "id";
        /// <summary>
        /// Current arguments format; it carries the full escaped id, so the id survives even when
        /// the tile id was cut.
        /// </summary>
        private const string ArgumentsFormat = "id={0}&args={1}";
        private const string ArgumentsParameter = "args";

        /// <summary>
        /// The legacy flag only picks the encoding. The providers are created here, so callers
        /// cannot replace them.
        /// </summary>
        public WinRTTileManager(IScheduler dispatcher, bool legacyTileIds)
        {
            if (legacyTileIds)
            {
                this.Log().Warn("Using legacy TileId handling. Pinning can fail if contains invalid chars or is too long.");
            }

            _winRtTileNotificationProvider = new WinRTTileNotificationProvider();
            _winRtBadgeNotificationProvider = new WinRTBadgeNotificationProvider();
            _dispatcher = dispatcher;
            _ensureValidTileIds = !legacyTileIds;
        }

        /// <summary>
        /// Same as passing true for legacyTileIds.
        /// </summary>
        [Obsolete("When using this constructor, pinning can fail if TileId contains invalid chars or is too long.")]
        public WinRTTileManager(IScheduler dispatcher)
            : this(dispatcher, true)
        {
        }

        /// <summary>
        /// Wraps BuildTileAsync as an async value on the dispatcher and turns its boolean result
        /// into a Unit value through WhereTrue and SelectUnit.
        /// </summary>
        public IAsyncValue<Unit> BuildTile(ITileDefinition def, object attachedElement = null)
        {
            return AsyncValue.FromTask<bool>(ct => BuildTileAsync(ct, def, attachedElement), _dispatcher)
                .WhereTrue()
                .SelectUnit();
        }

        /// <summary>
        /// Returns true when the tile already existed or the pin request returned true. Only in
        /// that case are notifications sent, so calling this for a tile that is already pinned
        /// re-sends its notifications.
        /// </summary>
        public async Task<bool> BuildTileAsync(CancellationToken ct, ITileDefinition def, object attachedElement = null)
        {
            var result = await _dispatcher.Run(ct2 => this.BuildSecondaryTile(ct2, def, attachedElement), ct);
            if (result)
            {
                await _dispatcher.Run(async ct3 =>
                    {
                        this.Update(def);
                    }, ct);
            }
            return result;
        }

        /// <summary>
        /// Returns true at once when a tile with the same type and id is already installed.
        /// Otherwise the create request is sent only after the required properties have been
        /// checked.
        /// </summary>
        private async Task<bool> BuildSecondaryTile(CancellationToken ct, ITileDefinition def, object attachedElementName)
        {
            var tiles = await GetTiles().ToTask(ct);
            if (tiles.Any(t => t.TileType == def.Instance.TileType && t.TileId == def.Instance.TileId))
            {
                return true;
            }
            // Throws before any tile object is built when the display name, arguments or logo is
            // missing.
            VerifyMinimumRequirementToCreateSecondaryTile(def);
            var secondaryTile = CreateSecondaryTile(def.Instance.TileType, def.Instance.TileId, def.GetProperty<string>("SecondaryTile.Arguments"));

            //mandatory
            secondaryTile.DisplayName = def.GetProperty<string>("SecondaryTile.DisplayName");
            secondaryTile.VisualElements.Square150x150Logo = def.GetProperty<Uri>("SecondaryTile.Logo");

            def.FindProperty<Color?>("SecondaryTile.BackgroundColor")
               .Maybe(u => { secondaryTile.VisualElements.BackgroundColor = u.Value; });
            def.FindProperty<ForegroundText?>("SecondaryTile.ForegroundText")
               .Maybe(u => { secondaryTile.VisualElements.ForegroundText = u.Value; });
            def.FindProperty<Uri>("SecondaryTile.TinyLogo")
               .Maybe(u => { secondaryTile.VisualElements.Square30x30Logo = u; });
            // When present, the short name replaces the display name set above.
            def.FindProperty<string>("SecondaryTile.ShortName")
               .Maybe(u => { secondaryTile.DisplayName = u; });
            def.FindProperty<Uri>("SecondaryTile.SmallLogo")
               .Maybe(u => { secondaryTile.VisualElements.Square71x71Logo = u; });
            def.FindProperty<Uri>("SecondaryTile.WideLogo")
               .Maybe(u => { secondaryTile.VisualElements.Wide310x150Logo = u; });
            def.FindProperty<Uri>("SecondaryTile.LargeLogo")
               .Maybe(u => { secondaryTile.VisualElements.Square310x310Logo = u; });
            def.FindProperty<Uri>("SecondaryTile.LockScreenBadgeLogo")
               .Maybe(u => { secondaryTile.LockScreenBadgeLogo = u; });
            def.FindProperty<bool?>("SecondaryTile.ShowNameOnLogo")
                .Maybe(u => { secondaryTile.VisualElements.ShowNameOnSquare150x150Logo = u.Value; });
            def.FindProperty<bool?>("SecondaryTile.ShowNameOnWideLogo")
                .Maybe(u => { secondaryTile.VisualElements.ShowNameOnWide310x150Logo = u.Value; });
            def.FindProperty<bool?>("SecondaryTile.ShowNameOnLargeLogo")
                .Maybe(u => { secondaryTile.VisualElements.ShowNameOnSquare310x310Logo = u.Value; });
            def.FindProperty<bool?>("SecondaryTile.RoamingEnabled")
                .Maybe(u => { secondaryTile.RoamingEnabled = u.Value; });
            // Unlike the optional properties above, this one is always set, falling back to false.
            secondaryTile.LockScreenDisplayBadgeAndTileText = def.FindProperty<bool?>("SecondaryTile.LockScreenDisplayBadgeAndTileText") ?? false;

            Point p;
            // When a named element is found, the pin confirmation is placed at that element's
            // position; otherwise the platform default placement is used.
            if (TryGetRequestConfirmationInvocationPoint(attachedElementName, out p))
            {
                return await secondaryTile.RequestCreateAsync(p).AsTask(ct);
            }
            return await secondaryTile.RequestCreateAsync().AsTask(ct);
        }

        /// <summary>
        /// Gathers every missing required property before throwing, so one exception names them
        /// all, e.g. "TileDisplayName, TileLogo".
        /// </summary>
        private void VerifyMinimumRequirementToCreateSecondaryTile(ITileDefinition def)
        {
            var missingProperties = new List<string>(4);

            if (def.FindProperty<string>("SecondaryTile.DisplayName") == null)
            {
                missingProperties.Add("TileDisplayName");
            }
            if (def.FindProperty<string>("SecondaryTile.Arguments") == null)
            {
                missingProperties.Add("TileArguments");
            }
            if (def.FindProperty<Uri>("SecondaryTile.Logo") == null)
            {
                missingProperties.Add("TileLogo");
            }
            if (missingProperties.Any())
            {
                throw new InvalidOperationException("Following properties are missing for tile: " + string.Join(", ", missingProperties) + ".");
            }
        }

        /// <summary>
        /// Returns false for a null name, a name whose text is empty, or a name that no Control
        /// under the window content matches.
        /// </summary>
        private bool TryGetRequestConfirmationInvocationPoint(object attachedElementName, out Point p)
        {
            p = new Point();
            if (attachedElementName == null || string.IsNullOrEmpty(attachedElementName.ToString()))
            {
                return false;
            }

            // The lookup casts each candidate to FrameworkElement to read its Name.
            var item = Window.Current.Content.FindFirstChild<Control>(d => ((FrameworkElement)d).Name == attachedElementName.ToString());
            if (item == null)
            {
                return false;
            }
            var tranform = item.TransformToVisual(Window.Current.Content);
            // p starts at (0,0), so the result is the element's top-left corner in window
            // coordinates.
            p = tranform.TransformPoint(p);
            return true;
        }

        /// <summary>
        /// Tile notifications and badge notifications are switched on by separate properties.
        /// Either, both or neither may be sent, with tile notifications sent first.
        /// </summary>
        private void Update(ITileDefinition def)
        {
            var enableNotifications = def.FindProperty<bool?>("Tile.SendNotifications");
            if (enableNotifications != null && enableNotifications.Value)
            {
                var tileUpdater = this.BuildTileUpdater(def);
                this.SendNotifications(def, tileUpdater);
            }

            var enableBadgeNotifications = def.FindProperty<bool?>(TileProperties.TileSendBadgeNotifications);
            if (enableBadgeNotifications != null && enableBadgeNotifications.Value)
            {
                var tileBadgeUpdater = this.BuildTileBadgeUpdater(def);
                this.SendBadgeNotifications(def, tileBadgeUpdater);
            }
        }

        /// <summary>
        /// Keeps the text after the first underscore of each key, e.g.
        /// "2_TileNotification.NotificationTag" becomes "TileNotification.NotificationTag". A key
        /// with no underscore makes the indexer throw, and two keys that match after stripping make
        /// ToDictionary throw.
        /// </summary>
        IDictionary<string, object> RemoveNotificationIndexes(IDictionary<string, object> def)
        {
            return def.ToDictionary(kvp => kvp.Key.Split('_')[1], kvp => kvp.Value);
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "To refactored code")]
        private void SendNotifications(ITileDefinition def, TileUpdater tileUpdater)
        {
            // The queue setting and the clear happen before any new notification is sent, so
            // cleared content never removes the new updates.
            var enableQueue = def.FindProperty<bool?>("TileNotifications.EnableNotificationQueue");
            if (enableQueue != null)
            {
                tileUpdater.EnableNotificationQueue(enableQueue.Value);
            }

            var clearNotification = def.FindProperty<bool?>("TileNotifications.ClearNotifications");
            if (clearNotification != null && clearNotification.Value)
            {
                tileUpdater.Clear();
            }

            // Only the list's count is used here; it sets how many indexed notification
            // definitions are read.
            var tileTemplateTypes = def.GetProperty<IList<TileTemplateType>>("NotificationsCount");

            // Notification indexes are 1-based. Untagged notifications get a fresh GUID, so each
            // forms its own group, and empty property sets are dropped. Example: three definitions
            // where the first two are tagged "A" and the third has no tag give [[p1, p2], [p3]].
            var groupsToSend =
                Enumerable.Range(0, tileTemplateTypes.Count)
                          .Select((i) => new { i, prop = RemoveNotificationIndexes(def.GetNotificationProperties(i + 1)) })
                          .Select(b => new { b, notificationTag = (string)b.prop.GetValueOrDefault("TileNotification.NotificationTag") ?? Guid.NewGuid().ToString() })
                          .Where(b => b.b.prop.Any())
                          .Select((b) => new { NotificationTag = b.notificationTag, NotificationProperties = b.b.prop })
                          .GroupBy((definition) => definition.NotificationTag)
                          .Select((tags) => tags.Select((x) => x.NotificationProperties).ToArray())
                          .ToArray();

            // The limit checks are warnings only; every group is still sent below.
            if (groupsToSend.Length > 5)
            {
                this.Log().Warn("WARNING : Only 5 notifications/tile are supported into Windows 8. Some will be ingored");
            }

            foreach (var notification in groupsToSend)
            {
                if (notification.Length > 3)
                {
                    this.Log().Warn("WARNING : A single notification (with same tag) can have at most 3 notification definition (1 wide + 1 square + 1 large).");
                }
                else if (notification.Length < 2)
                {
                    this.Log().Warn("To support Wide + Square tile notification, use the same TileNotificationTag for both DeclareNotification.");
                }

                // The async-data flag is read from the definition, not from the group, so each
                // group takes the same branch.
                var asyncData = def.FindProperty<bool?>("TileNotification.IsFromAsyncData");
                if (asyncData != null && asyncData.Value)
                {
                    // In async mode a group is sent only if each of its dictionaries has more than
                    // two entries. The first dictionary is the main layout and all the rest are
                    // passed with it.
                    if (notification.All((x) => x.Count > 2))
                    {
                        tileUpdater.Update(_winRtTileNotificationProvider.GetTileNotificationFromLayout(notification.FirstOrDefault(), notification.Skip(1).ToArray()));
                    }
                }
                else
                {
                    // Otherwise only the first and second dictionaries are used; a third one in
                    // the group is not passed on.
                    tileUpdater.Update(_winRtTileNotificationProvider.GetTileNotificationFromLayout(notification.FirstOrDefault(), notification.Skip(1).FirstOrDefault()));
                }
            }

            this.Log().Info("Tile updated for type=" + def.Instance.TileType);
        }

        /// <summary>
        /// Clearing happens before the update, so the new badge is the one that stays.
        /// </summary>
        private void SendBadgeNotifications(ITileDefinition def, BadgeUpdater badgeUpdater)
        {
            var clearNotification = def.FindProperty<bool?>(TileProperties.BadgeNotificationClear);
            if (clearNotification != null && clearNotification.Value)
            {
                badgeUpdater.Clear();
            }

            badgeUpdater.Update(_winRtBadgeNotificationProvider.GetBadgeNotificationFromLayout(def));
        }

        /// <summary>
        /// The "MainTile" type targets the application's own tile. Any other type targets the
        /// secondary tile whose id is built exactly as it was at pin time.
        /// </summary>
        private TileUpdater BuildTileUpdater(ITileDefinition def)
        {
            var secondaryTileId = CreateSecondaryTileId(def.Instance.TileType, def.Instance.TileId);
            if (def.Instance.TileType == "MainTile")
            {
                return TileUpdateManager.CreateTileUpdaterForApplication();
            }
            return TileUpdateManager.CreateTileUpdaterForSecondaryTile(secondaryTileId);
        }

        /// <summary>
        /// Chooses between application and secondary tile the same way as BuildTileUpdater, but for
        /// badges.
        /// </summary>
        private BadgeUpdater BuildTileBadgeUpdater(ITileDefinition def)
        {
            var secondaryTileId = CreateSecondaryTileId(def.Instance.TileType, def.Instance.TileId);
            if (def.Instance.TileType == "MainTile")
            {
                return BadgeUpdateManager.CreateBadgeUpdaterForApplication();
            }
            return BadgeUpdateManager.CreateBadgeUpdaterForSecondaryTile(secondaryTileId);
        }

        /// <summary>
        /// The main tile is always listed first, followed by one instance per secondary tile found
        /// on the scheduler. Each secondary tile's type and id are decoded from its stored id and
        /// arguments.
        /// </summary>
        public IAsyncValue<ITileInstance[]> GetTiles()
        {
            return AsyncValue.FromTask<IReadOnlyList<SecondaryTile>>(() => SecondaryTile.FindAllAsync().AsTask(), _dispatcher, _dispatcher)
                             .SelectMany((tiles) =>
                                     {
                                         var result = new List<ITileInstance>() { new TileInstance("MainTile", "MainTile") };
                                         result.AddRange(tiles.Select(tile => this.CreateTileInstance(tile)));
                                         return result;
                                     })
                             .ToArray()
                             .AsAsyncValue();
        }

        /// <summary>
        /// Both the getter and the setter throw NotSupportedException.
        /// </summary>
        public Func<Uri, ITileInstance> UpgradeUriMapper
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Builds a SecondaryTile with the same id the tile was pinned with and empty arguments,
        /// then asks for its deletion, placing the confirmation the same way as when pinning.
        /// </summary>
        public IAsyncValue<Unit> RemoveTile(ITileInstance instance, object attachedElementName)
        {
            return AsyncValue.FromTask(async () =>
                   {
                       var secondaryTile = this.CreateSecondaryTile(instance.TileType, instance.TileId, "");
                       Point p;
                       if (this.TryGetRequestConfirmationInvocationPoint(attachedElementName, out p))
                       {
                           await secondaryTile.RequestDeleteAsync(p);
                       }
                       else
                       {
                           await secondaryTile.RequestDeleteAsync();
                       }
                   }, _dispatcher, _dispatcher)
                .Select(x => x)
                .SelectValueUnit();
        }

        /// <summary>
        /// Current mode example: type "Photo", id "a b" gives "type=Photo&amp;id=a%20b", cut to its
        /// first 64 characters if longer. Legacy mode does not change the id; it only logs when the
        /// id needs escaping or the result is over 64 characters.
        /// </summary>
        private string CreateSecondaryTileId(string tileType, string tileId)
        {
            if (_ensureValidTileIds)
            {
                var result = string.Format(TileIdFormat, tileType, Uri.EscapeDataString(tileId));
                if (result.Length > 64)
                {
                    result = result.Substring(0, 64);
                }

                return result;
            }

            var legacyResult = string.Format(LegacyTileIdFormat, tileType, tileId);
            if (Uri.EscapeDataString(tileId) != tileId)
            {
                this.Log().Debug("The tileId used to build a SecondaryTile might contain invalid chars");
            }

            if (legacyResult.Length > 64)
            {
                this.Log().Debug("The tileId used to build a SecondaryTile might be too large");
            }

            return legacyResult;
        }

        /// <summary>
        /// Prefixing a dummy scheme and host lets the stored id be parsed as a query string. The
        /// presence of "tileId" marks the legacy format; missing values become empty strings.
        /// </summary>
        private string[] ParseSecondaryTileId(string secondaryTileId, out bool isLegacy)
        {
            var parameters = new Uri("tmp://tmp?" + secondaryTileId).GetParameters();
            if (parameters.ContainsKey(LegacyTileIdParameter))
            {
                isLegacy = true;
                return new[] { parameters.GetValueOrDefault(LegacyTileTypeParameter, ""), parameters.GetValueOrDefault(LegacyTileIdParameter, "") };
            }
            else
            {
                isLegacy = false;
                // This id may be cut to 64 characters, which is why CreateTileInstance takes the
                // id from the arguments in this case.
                return new[] { parameters.GetValueOrDefault(TileTypeParameter, ""), Uri.UnescapeDataString(parameters.GetValueOrDefault(TileIdParameter, "")) };
            }
        }

        /// <summary>
        /// Reverses CreateArguments, returning the unescaped id followed by the unescaped caller
        /// arguments.
        /// </summary>
        private string[] ParseArguments(string arguments)
        {
            var parameters = new Uri("tmp://tmp?" + arguments).GetParameters();
            return new[]
            {
                Uri.UnescapeDataString(parameters.GetValueOrDefault(TileIdParameter, "")),
                Uri.UnescapeDataString(parameters.GetValueOrDefault(ArgumentsParameter, ""))
            };
        }

        /// <summary>
        /// Legacy mode stores the caller's arguments unchanged. Current mode wraps them with the
        /// escaped id, e.g. id "a b" and args "x=1" give "id=a%20b&amp;args=x%3D1".
        /// </summary>
        private string CreateArguments(string tileId, string arguments)
        {
            if (!_ensureValidTileIds)
            {
                return arguments;
            }
            return string.Format(ArgumentsFormat, Uri.EscapeDataString(tileId), Uri.EscapeDataString(arguments));
        }

        /// <summary>
        /// Id and arguments are encoded with the same mode, so CreateTileInstance can read them
        /// back.
        /// </summary>
        private SecondaryTile CreateSecondaryTile(string tileType, string tileId, string arguments)
        {
            var secondaryTile = new SecondaryTile(this.CreateSecondaryTileId(tileType, tileId));
            secondaryTile.Arguments = this.CreateArguments(tileId, arguments);
            return secondaryTile;
        }

        /// <summary>
        /// Legacy tiles take both values from the id. Current tiles take the type from the id but
        /// the full id from the arguments, since the id may have been cut.
        /// </summary>
        private ITileInstance CreateTileInstance(SecondaryTile tile)
        {
            bool isLegacyTileId = false;
            var parsedTileId = this.ParseSecondaryTileId(tile.TileId, out isLegacyTileId);
            if (isLegacyTileId)
            {
                return new TileInstance(parsedTileId[0], parsedTileId[1]);
            }
            else
            {
                var parsedArguments = this.ParseArguments(tile.Arguments);
                return new TileInstance(parsedTileId[0], parsedArguments[0]);
            }
        }
    }
}
