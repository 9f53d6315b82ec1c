/*
 * Contract for ignoring and unignoring users by username and for reading who a user ignores, who
 * ignores them and who may interact; every lookup is async and cancellable.
 */
using System;
using System.Reactive;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.Business.Contracts {
    /// <remarks/>
    public interface IIgnoreService {
        Task<IgnoreResultData> IgnoreUser(CancellationToken ct, string username);
        Task<IgnoreResultData> UnignoreUser(CancellationToken ct, string username);
        Task<IgnoreResultData> GetIgnored(CancellationToken ct, string username);
        Task<IgnoreResultData> GetIgnoredBy(CancellationToken ct, string username);
        Task<IgnoreResultData> GetUsersCanInteract(CancellationToken ct, string username);
        /// <summary>
        /// Emits only a Unit signal, not the new state, so the state must be read again afterwards.
        /// </summary>
        IObservable<Unit> ObserveUserIsIgnoredStateChange(string username);
        /// <summary>
        /// Nullable result leaves room for a third outcome besides true and false.
        /// </summary>
        Task<bool?> GetIsIgnoredByCurrentUser(CancellationToken ct, string username);
    }
}
