using System;
using System.Linq;
using System.Threading.Tasks;
using velneNex.Umbrella.Services.Contract.Settings;
using Windows.ApplicationModel;
using System.Threading;
using Solridex.Business.Entities;
using Solridex.Business.Contracts;
using System.Reactive.Threading.Tasks;

namespace Solridex.Business.Extensions
{
    /// <summary>
    /// Each setting is stored under a string key literal, and the getter and setter for a setting
    /// must use exactly the same key. Renaming a key in only one place makes the getter fall back
    /// to its default forever.
    /// </summary>
    public static class SettingsServiceExtensions
    {
        /// <summary>
        /// Gets the session token.
        /// </summary>
        /// <param name="settingsService">The settings service.</param>
        /// <param name="ct">The ct.</param>
        /// <returns></returns>
        public static async Task<string> GetSessionToken(this ISettingsService<string> settingsService, CancellationToken ct)
        {
            // FirstAsync takes only the value currently stored, or null when no token has been
            // saved, and then completes. A null result means no session.
            return await settingsService.GetValue("UserSessionToken", () => (string)null).FirstAsync(ct);
        }

        /// <summary>
        /// Gets the and observe font size.
        /// </summary>
        /// <param name="settingsService">The settings service.</param>
        /// <returns></returns>
        public static IObservable<int> GetAndObserveFontSize(this ISettingsService<string> settingsService)
        {
            // Set default to be 20. Use regardless of whether font size will be changeable later on.
            return settingsService.GetValue("FontSize", () => BusinessConstants.ReadingPreferences.DefaultFontSize);
        }

        /// <summary>
        /// Gets the font size.
        /// </summary>
        /// <param name="settingsService">The settings service.</param>
        /// <returns></returns>
        public static async Task<int> GetFontSize(this ISettingsService<string> settingsService, CancellationToken ct)
        {
            // Takes only the current value, 20 when nothing has been stored, and does not keep
            // watching for later changes.
            return await settingsService.GetAndObserveFontSize().FirstAsync(ct);
        }

        public static async Task SetFontSize(this ISettingsService<string> settingsService, CancellationToken ct, int fontSize)
        {
            // ToTask(ct) lets the caller await the write and cancel it with ct. The key must stay
            // "FontSize" to match GetAndObserveFontSize.
            await settingsService.SetValue("FontSize", fontSize).ToTask(ct);
        }

        /// <summary>
        /// Gets the color palette that the user wants to show chapters in
        /// </summary>
        /// <param name="settingsService">The settings service.</param>
        /// <returns>A ColorPalette object that represents the colors to be used in chapter reading.</returns>
        public static IObservable<ReadingColorPalette> GetAndObserveColorPalette(this ISettingsService<string> settingsService)
        {
            // Default to light theme
            return settingsService.GetValue("ColorPalette", () => ReadingColorPalette.Light);
        }
        #region Reading Preference Setters
        /// <summary>
        /// Gets the font family the user wants chapters to be rendered in.
        /// </summary>
        /// <param name="settingsService">The settings service.</param>
        /// <returns></returns>
        public static IObservable<string> GetAndObserveFontFamily(this ISettingsService<string> settingsService)
        {
            // This is the dafult font used throughout the app.
            return settingsService.GetValue("FontName", () => "Times New Roman");
        }

        /// <summary>
        /// Gets a boolean to see if users are able to rotate their screen while reading
        /// </summary>
        /// <param name="settingsService">The settings service.</param>
        /// <returns></returns>
        public static IObservable<bool> GetAndObserveIsOrientationLock(this ISettingsService<string> settingsService)
        {
            // Screen rotation is unlocked by default.
            return settingsService.GetValue("OrientationLock", () => false);
        }

        /// <summary>
        /// Prefrence to view inline comments or not in story reader.
        /// </summary>
        /// <param name="settingsService">The settings service.</param>
        /// <returns></returns>
        public static IObservable<bool> GetAndObserveIsInlineComment(this ISettingsService<string> settingsService)
        {
            // In-line comments are disabled by default 
            return settingsService.GetValue("InlineComment", () => false);
        }

        /// <summary>
        /// Gets the reading mode that the user prefers paginated or scrolling
        /// </summary>
        /// <param name="settingsService">The settings service.</param>
        /// <returns></returns>
        public static IObservable<ReadingMode> GetAndObserveReadingMode(this ISettingsService<string> settingsService)
        {
            // Default reading mode to scrolling :c 
            return settingsService.GetValue("ReadingMode", () => ReadingMode.Scrolling);
        }

        /// <summary>
        /// Get's whether the menu in the reader should be open by default
        /// </summary>
        /// <param name="settingsService">The settings service.</param>
        /// <returns></returns>
        public static IObservable<bool> GetAndObserveIsMenuOpen(this ISettingsService<string> settingsService)
        {
            // Default to closed
            return settingsService.GetValue("MenuOpen", () => false);
        }
        #endregion

        #region Main Page

        /// <summary>
        /// Set the current logged in user's information to the settings service.
        /// </summary>
        /// <param name="settingsService">The settings service.</param>
        /// <param name="ct">The ct.</param>
        /// <param name="userData">The user data.</param>
        /// <returns></returns>
        public static async Task SetCurrentUserInfo(this ISettingsService<string> settingsService, CancellationToken ct, UserData userData)
        {
            // User is written before UserId. If cancellation stops the sequence after this line,
            // User and UserId can disagree until the next call.
            await settingsService.SetValue("User", userData).ToTask(ct);
            // With a null userData the ?. yields a null Id, so ResetCurrentUserInfo clears UserId
            // along with User.
            await settingsService.SetValue("UserId", userData?.Id).ToTask(ct);
        }

        /// <summary>
        /// Gets a value indicating whether or not the user is in manage mode on the library
        /// </summary>
        public static IObservable<bool> GetAndObserveIsInManageMode(this ISettingsService<string> settingsService)
        {
            // The default is false, so the library starts outside manage mode until
            // SetIsInManageMode stores true.
            return settingsService.GetValue("IsInManageMode", () => false);
        }

        /// <summary>
        /// Sets a value indicating whether or not the user is in manage mode on the library
        /// </summary>
        public static async Task SetIsInManageMode(this ISettingsService<string> settingsService, CancellationToken ct, bool isInManageMode)
        {
            // The key must match GetAndObserveIsInManageMode, which ToggleIsInManageMode also
            // reads through.
            await settingsService.SetValue("IsInManageMode", isInManageMode).ToTask(ct);
        }

        /// <summary>
        /// Toggles the current IsInManageMode value.
        /// </summary>
        public async static Task ToggleIsInManageMode(this ISettingsService<string> settingsService, CancellationToken ct)
        {
            // The read and the write are two separate steps. Two toggles running at once can both
            // read the same value and leave the setting unchanged instead of flipped twice.
            var isInManageMode = await settingsService.GetAndObserveIsInManageMode().FirstAsync(ct);
            // If ct is cancelled between the read and this write, the value is left as it was.
            await settingsService.SetIsInManageMode(ct, !isInManageMode);
        }

        /// <summary>
        /// Reset the current logged in user's information - set to empty and null
        /// </summary>
        public static async Task ResetCurrentUserInfo(this ISettingsService<string> settingsService, CancellationToken ct)
        {
            // Reset User Info to null
            await settingsService.SetCurrentUserInfo(ct, null);

            // Reset last selected conversation username to empty string to remove it from Messages
            await settingsService.SetSelectedConversationUsername(ct, "");

            // Reset last logged-in user's Facebook token to be empty to prevent them from
            // automatically logging with that account upon logging out.
            await settingsService.SetFacebookSessionToken(ct, "");
        }
        #endregion


        #region Messages

        /// <summary>
        /// Gets a the value of the last conversation that was selected by the user.
        /// </summary>
        /// <returns>Username of the user on the Messages tab that the user last interacted with.
        /// If attempting to retrieve an empty string, most likely the user is attempting to start a
        /// message at University from the profile page. </returns>
        public static IObservable<string> GetAndObserveSelectedConversationUsername(this ISettingsService<string> settingsService)
        {
            // The default is "", the same value written on logout, so "no conversation selected"
            // always reads as "" whether or not the key was ever set.
            return settingsService.GetValue("LastConversationUsername", () => "");
        }

        /// <summary>
        /// Sets the username of the last selected conversation.
        /// </summary>
        /// <param name="settingsService">The settings service.</param>
        /// <param name="username">A username to set for last conversation.</param>
        /// <returns></returns>
        public static async Task SetSelectedConversationUsername(this ISettingsService<string> settingsService, CancellationToken ct, string username)
        {
            // Written as "" by ResetCurrentUserInfo on logout. Any other caller that wants to
            // clear it should also pass "" so the getter's default and the stored value stay
            // consistent.
            await settingsService.SetValue("LastConversationUsername", username).ToTask(ct);
        }
        #endregion
        #region News

        /// <summary>
        /// Sets the current selected tab on the news search page as Smart, New Stories or News.
        /// </summary>
        /// <param name="newsTab">News tab.</param>
        public async static Task SetLastSelectedNewsTab(this ISettingsService<string> settingsService, CancellationToken ct, NewsMode newsTab)
        {
            // The key is shared with GetAndObserveLastSelectedNewsTab, whose default is
            // NewsMode.News when nothing has been stored.
            await settingsService.SetValue("LastSelectedNewsTab", newsTab).ToTask(ct);
        }

        /// <summary>
        /// Gets the tab that was last seen on the news search page.
        /// </summary>
        /// <returns>News tab.</returns>
        public static IObservable<NewsMode> GetAndObserveLastSelectedNewsTab(this ISettingsService<string> settingsService)
        {
            // Smart, New Stories or News. Default to News 
            return settingsService.GetValue("LastSelectedNewsTab", () => NewsMode.News);
        }
        #endregion

        /// <summary>
        /// Sets the Facebook session token of the user who is currently logged in.
        /// </summary>
        /// <param name="token">Facebook API Token</param>
        public static async Task SetFacebookSessionToken(this ISettingsService<string> settingsService, CancellationToken ct, string token)
        {
            // ResetCurrentUserInfo passes "" here on logout, so a later
            // GetAndObserveFacebookSessionToken returns "" rather than the previous user's token.
            await settingsService.SetValue("FacebookSessionToken", token).ToTask(ct);

        }
        
        /// <summary>
        /// Returns a Facebook session token of the user who is currently logged in.
        /// This token is used to switch accounts via Facebook without having the user to login.
        /// </summary>
        /// <returns>Facebook API token.</returns>
        public static IObservable<string> GetAndObserveFacebookSessionToken(this ISettingsService<string> settingsService)
        {
            // The default is an empty string, the same value ResetCurrentUserInfo writes on
            // logout. Callers should treat "" as "no token", and null as well.
            return settingsService.GetValue("FacebookSessionToken", () => "");
        }
    }
}
