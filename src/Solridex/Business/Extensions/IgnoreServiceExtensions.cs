using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Reactive.Threading.Tasks;
using Solridex.Business.Contracts;
using velneNex.Umbrella.Extensions;


namespace Solridex.Business.Extensions
{
    public static class IgnoreServiceExtensions
    {
        /// <summary>
        /// Mute conversation for a user profile (to ignore = true).
        /// Unmute conversation for a user profile (to ignore = false).
        /// </summary>
        /// <param name="service">The service.</param>
        /// <param name="ct">The cancellation token.</param>
        /// <param name="username">The username</param>
        /// <param name="toIgnore">True if the user does not want user to send a message to him.</param>
        /// <returns>In success cases: returns an empty object.</returns>
        public static Task<IgnoreResultData> ToggleIgnoreUser(this IIgnoreService service, CancellationToken ct, string username, bool toIgnore)
        {
            // One call covers both directions. False removes an existing ignore.
            return toIgnore ? service.IgnoreUser(ct,username) : service.UnignoreUser(ct, username);
        }

        /// <summary>
        /// Gets a value of boolean type that indicates whether IgnoredByUsername user is ignoring IgnoredUsername
        /// </summary>
        /// <param name="service">IIgnoreService object</param>
        /// <param name="ct">CancellationToken object</param>
        /// <param name="ignoredUsername">The username for the user that the other user is ignoring.</param>
        /// <param name="ignoredByUsername">The username for the user that is ignoring</param>
        /// <returns>True if IgnoredByUsername is ignoring IgnoredUsername; otherwise, false.</returns>
        public static async Task<bool> GetIsUserIgnoredBy(this IIgnoreService service, CancellationToken ct, string ignoredUsername, string ignoredByUsername)
        {
            // This fetches who ignores ignoredUsername, then looks for ignoredByUsername in the
            // returned UserIds, ignoring case.
            IgnoreResultData ignoreList = await service.GetIgnoredBy(ct, ignoredUsername);
            // A null list of ids is treated as empty, which gives false.
            return ignoreList.UserIds.Safe().Trim().Contains(ignoredByUsername, StringComparer.OrdinalIgnoreCase);
        }
    }
}
