/*
 * Describes the main tile's square and wide notifications, both tagged "LastReadBook". Each
 * notification gets its data through GetMainTileBackInfo. That method resolves services from the
 * locator and, for a logged-in user, loads the last read book's story into a MainTileBackInfo. The
 * same data then drives the images, the two text lines and the template. A null result, from a
 * logged-out user or any caught exception, switches the tile to a plain image template.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Threading.Tasks;
using System.Threading;
using CommonServiceLocator;
using velneNex.Umbrella;
using velneNex.Umbrella.WinRT.Utilities.Core.Tiles.Layouts;
using velneNex.Umbrella.WinRT.Utilities.Core.Tiles.Layouts.WinRTLayout;
using Windows.UI.Notifications;
using Solridex.Business.Contracts;
using System.Threading.Tasks;
using Solridex.Business.Extensions;
using Windows.ApplicationModel;

namespace Solridex.Tiles
{
    public static class WinRTTileBuilderExtensions
    {
        public const string MainSquareImage = "ms-appx:///Assets/tile_150_150.png";
        public const string MainWideImage = "ms-appx:///Assets/tile_310_150.png";

        /// <summary>
        /// Adds the square notification, then the wide one, to the same builder, which is returned
        /// for chaining.
        /// </summary>
        public static IWinRTTileBuilder DeclareMainTileNotification(this IWinRTTileBuilder tileServiceBuilder, IServiceLocator serviceLocator)
        {
            return tileServiceBuilder
                .DeclareSquareTileNotification(serviceLocator)
                .DeclareWideTileNotification(serviceLocator);
        }

        public static IWinRTTileBuilder DeclareSquareTileNotification(this IWinRTTileBuilder tileServiceBuilder, IServiceLocator serviceLocator)
        {
            // Uses a peek template with an image and text; its data callbacks are set up in
            // PrepareBackInfo.
            return tileServiceBuilder
                .DeclareNotification(
                    TileTemplateType.TileSquarePeekImageAndText02,
                    tnb => tnb.TileNotificationTag("LastReadBook")
                        .UsingData<MainTileBackInfo>(dtnb => dtnb
                            .PrepareBackInfo(serviceLocator)
                        )
                );
        }

        public static IWinRTTileBuilder DeclareWideTileNotification(this IWinRTTileBuilder tileServiceBuilder, IServiceLocator serviceLocator)
        {
            // Uses the wide peek template; PrepareWideBackInfo supplies its data callbacks and
            // adds the book cover as a second image.
            return tileServiceBuilder
                .DeclareNotification(TileTemplateType.TileWidePeekImage06,
                    tnb => tnb
                        .TileNotificationTag("LastReadBook")
                        .UsingData<MainTileBackInfo>(dtnb => dtnb
                            .PrepareWideBackInfo(serviceLocator)
                        )
                );
        }

        /// <summary>
        /// Source wraps GetMainTileBackInfo as an AsyncValue that receives the cancellation token.
        /// Each later callback receives that result, which may be null. The square tile always
        /// shows only the bundled square image, whatever the data.
        /// </summary>
        static IWinRTDataTileNotificationBuilder<MainTileBackInfo> PrepareBackInfo(this IWinRTDataTileNotificationBuilder<MainTileBackInfo> dtnb, IServiceLocator serviceLocator)
        {
            return dtnb.Source(() => AsyncValue.FromTask<MainTileBackInfo>(ct => GetMainTileBackInfo(ct, serviceLocator), null))
                    .TileNotificationImage(
                         _ => new[] { GetTileImage(false) })
                    .TileNotificationText(
                        data => GetTexts(data)
                    )
                    .TileNotificationWithBranding(
                        _ => true
                    )
                    .OverrideLayout(
                        data => { return OverrideTilesLayout(data, false);}
                    );
        }

        [SuppressMessage("velnenex.Usage", "NV2005", Justification = "Reducing cyclomatic complexity will make it harder to understand")]
        static IWinRTDataTileNotificationBuilder<MainTileBackInfo> PrepareWideBackInfo(this IWinRTDataTileNotificationBuilder<MainTileBackInfo> dtnb, IServiceLocator serviceLocator)
        {
            // The images are the bundled wide asset followed by the book cover. That second slot
            // is null when no data was loaded.
            return dtnb.Source(() => AsyncValue.FromTask<MainTileBackInfo>(ct => GetMainTileBackInfo(ct, serviceLocator), null))
                    .TileNotificationImage(
                         info => new[] { GetTileImage(true), info?.BookCover })
                    .TileNotificationText(
                        data => GetTexts(data)
                    )
                    .TileNotificationWithBranding(
                        _ => true
                    )
                    .OverrideLayout(
                        data => { return OverrideTilesLayout(data, true); }
                    );
        }

        /// <summary>
        /// false gives the square asset and true the wide one.
        /// </summary>
        static Uri GetTileImage(bool isWide)
        {
            return !isWide ? new Uri(MainSquareImage) : new Uri(MainWideImage);
        }

        /// <summary>
        /// For example, isWide true with null data gives TileWideImage, and with data it gives
        /// TileWidePeekImage06, the template declared for the wide notification.
        /// </summary>
        static TileTemplateType OverrideTilesLayout(MainTileBackInfo data, bool isWide)
        {
            if (data == null)
            {
                return !isWide ? TileTemplateType.TileSquareImage : TileTemplateType.TileWideImage;
            }

            return !isWide ? TileTemplateType.TileSquarePeekImageAndText02 : TileTemplateType.TileWidePeekImage06;
        }

        static async Task<MainTileBackInfo> GetMainTileBackInfo(CancellationToken ct, IServiceLocator serviceLocator)
        {
            // Services are resolved before the try block, so a failure here is not turned into a
            // null result.
            var libraryService = serviceLocator.GetInstance<ILibraryService>();
            var authenticationService = serviceLocator.GetInstance<IAuthenticationService>();
            var storyService = serviceLocator.GetInstance<IStoryService>();
            var resourcesService = serviceLocator.GetInstance<velneNex.Umbrella.Presentation.Light.Resources.IResourcesService>();

            try
            {
                // Takes only the first value of the login observable and honors ct while waiting.
                bool userIsAuthenticated = await authenticationService.GetAndObserveIsLoggedIn().FirstAsync(ct);

                if (userIsAuthenticated)
                {
                    // Fetches the last read book id, then its story. BookTitle falls back to an
                    // empty string when the story is null.
                    var story = await storyService.GetStory(ct, await libraryService.GetLastReadBookId(ct), false, true);
                    return new MainTileBackInfo
                    {
                        Title = resourcesService.Get("LiveTile_RecentBook"),
                        BookTitle = story?.Title ?? "",
                        BookCover = new Uri(story?.Cover),
                    };
                }

                return null;
            }
            catch (Exception)
            {
                // Any exception, including cancellation, yields null, which the layout and text
                // callbacks treat as no data.
                return null;
            }
        }

        /// <summary>
        /// Always returns two entries, title then book title. Each becomes an empty string when it
        /// is missing or when mainTileInfo is null.
        /// </summary>
        static string[] GetTexts(MainTileBackInfo mainTileInfo)
        {
            return new[]
            {
                mainTileInfo?.Title ?? "",
                mainTileInfo?.BookTitle ?? ""
            };
        }
    }
}
