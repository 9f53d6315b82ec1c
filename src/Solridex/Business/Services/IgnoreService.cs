/*
 * Turns ignore queries and changes into one repository call, IgnoreUser, that differs only by its
 * action string. Ignoring or unignoring a user pushes that username into a subject, and observers
 * filtered by that name are told the state changed. GetIsIgnoredByCurrentUser loads the current
 * user, then checks whether that user's name or id appears in the target's ignored-by list.
 * Disposing the service disposes the subject.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Contracts;
using Solridex.Business.Repositories;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Patterns;
using Solridex.Business.Extensions;

namespace Solridex.Business.Services
{
    public class IgnoreService : IIgnoreService, IDisposable
    {
        private readonly IRepositoryProvider _repositoryProvider;

        /// <summary>
        /// Carries the username of each completed ignore or unignore. It is hot, so subscribers see
        /// only changes made after they subscribe.
        /// </summary>
        private readonly Subject<string> _isUserIgnoredChangedSubject;

        #region Constructor
        public IgnoreService(IRepositoryProvider repositoryProvider)
        {
            _repositoryProvider = repositoryProvider.Validation().NotNull("repositoryProvider");
            _isUserIgnoredChangedSubject = new Subject<string>();
        }
        #endregion

        #region IIgnoreService

        public Task<IgnoreResultData> GetIgnored(CancellationToken ct, string username)
        {
            return _repositoryProvider.IgnoreUser(ct, username, "get_ignored");
        }

        public Task<IgnoreResultData> GetIgnoredBy(CancellationToken ct, string username)
        {
            return _repositoryProvider.IgnoreUser(ct, username, "get_ignored_by");
        }

        public Task<IgnoreResultData> GetUsersCanInteract(CancellationToken ct, string username)
        {
            return _repositoryProvider.IgnoreUser(ct, username, "users_can_interact");
        }

        /// <summary>
        /// Names are matched ignoring case, so a change to "Bob" notifies an observer of "bob"; the
        /// username itself is dropped and only a Unit is emitted.
        /// </summary>
        public IObservable<Unit> ObserveUserIsIgnoredStateChange(string username)
        {
            return _isUserIgnoredChangedSubject.Where(changedUsername => changedUsername.Equals(username, StringComparison.OrdinalIgnoreCase)).SelectUnit();
        }

        public async Task<IgnoreResultData> IgnoreUser(CancellationToken ct, string username)
        {
            var result = await _repositoryProvider.IgnoreUser(ct, username, "ignore_user");

            // Published only after the await returns, so a failed repository call raises no change
            // notification.
            _isUserIgnoredChangedSubject.OnNext(username);

            return result;
        }

        public async Task<IgnoreResultData> UnignoreUser(CancellationToken ct, string username)
        {
            var result = await _repositoryProvider.IgnoreUser(ct, username, "unignore_user");

            _isUserIgnoredChangedSubject.OnNext(username);

            return result;
        }

        /// <summary>
        /// Returns true or false when the lookup succeeds, and null when fetching the ignored-by
        /// list fails.
        /// </summary>
        public async Task<bool?> GetIsIgnoredByCurrentUser(CancellationToken ct, string username)
        {

            // The current user is fetched before the try block, so an error there propagates to
            // the caller instead of turning into null.
            Func<string, bool> isCurrentUser;
            {
                var currentUser = await _repositoryProvider.GetCurrentUser(ct);

                // An entry counts as the current user if it equals either the username or the id,
                // so a list holding the id "42" matches a current user whose Id is "42".
                isCurrentUser = userIdOrName => userIdOrName.SafeEquals(currentUser.SafeUsername) || userIdOrName.SafeEquals(currentUser.Id);
            }

            try
            {
                var result = await GetIgnoredBy(ct, username);

                return result.UserIds.Safe().Trim().Any(isCurrentUser);
            }
            catch (Exception e)
            {
                // Every exception is caught here, cancellation included, logged with the username,
                // and reported as an unknown state.
                this.Log().ErrorIfEnabled(() => "Error while fetching is current user muted by {0}".InvariantCultureFormat(username), e);
                return null;
            }
        }

        #endregion

        /// <summary>
        /// Once the subject is disposed, a later IgnoreUser or UnignoreUser call fails when it
        /// tries to publish the change.
        /// </summary>
        public void Dispose()
        {
            _isUserIgnoredChangedSubject.Dispose();
        }
    }
}
