using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Contracts;
using velneNex.Umbrella.Extensions;
using System.Reactive.Subjects;

namespace Solridex.Business.Extensions
{
    public static class AuthenticationServiceExtensions
    {
        /// <summary>
        /// Gets the current user returned by the service when it emits one, asynchronously.
        /// </summary>
        /// <param name="service">The service.</param>
        /// <param name="ct">The cancellation token.</param>
        /// <returns>The task</returns>
        public static Task<UserData> GetCurrentUser(this IAuthenticationService service, CancellationToken ct)
        {
            // This finishes on the first emitted value, which may be null when nobody is logged
            // in. It waits until the service emits something.
            return service.GetAndObserveCurrentUser().FirstAsync(ct);
        }

        /// <summary>
        /// Gets the current user ID returned by the service when it emits one, asynchronously.
        /// </summary>
        /// <param name="service">The service.</param>
        /// <param name="ct">The cancellation token.</param>
        /// <returns>The task</returns>
        public static Task<string> GetCurrentUserId(this IAuthenticationService service, CancellationToken ct)
        {
            // This resolves with the first id the service emits.
            return service.GetAndObserveCurrentUserId().FirstAsync(ct);
        }

        /// <summary>
        /// Determines whether the supplied username is of the currently logged in user.
        /// </summary>
        /// <param name="service">The service.</param>
        /// <param name="username">The username to compare.</param>
        /// <param name="ct">The cancellation token.</param>
        /// <returns>true if the username is of the currently logged in user; otherwise false</returns>
        public static async Task<bool> GetIsCurrentUser(this IAuthenticationService service, CancellationToken ct, string username)
        {
            // The username is compared ignoring case. A logged-out user gives false.
            return await service.GetAndObserveIsCurrentUser(username).FirstAsync(ct);
        }

        /// <summary>
        /// Get a value indicating whether the current user is logged in.
        /// </summary>
        /// <param name="service">The service.</param>
        /// <returns>IObservable that emits upon changes to the user's logged-in status</returns>
        public static IObservable<bool> GetAndObserveIsLoggedIn(this IAuthenticationService service)
        {
            // Any non-null user counts as logged in. The result emits again each time the current
            // user emits.
            return service.GetAndObserveCurrentUser().Select(user => user != null);
        }

        /// <summary>
        /// Determines whether the supplied username is of the currently logged in user, as an update stream.
        /// </summary>
        /// <param name="service">The service.</param>
        /// <param name="username">The username to compare.</param>
        /// <returns>IObservable that emits upon changes to the current user. True if the username is of the currently logged in user; otherwise false.</returns>
        public static IObservable<bool> GetAndObserveIsCurrentUser(this IAuthenticationService service, string username)
        {
            // This reads user.Username, so a logged-in user whose username is null will throw
            // here.
            return service.GetAndObserveCurrentUser().Select(user => user != null && user.Username.Equals(username, StringComparison.OrdinalIgnoreCase));
        }
    }
}
