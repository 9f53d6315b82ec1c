/*
 * Declares a push notification contract: a listening-state enum plus a service that starts and
 * stops listening and streams notifications and state changes.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Patterns;

namespace velneNex.Umbrella.Services.Contract.Push
{
    public enum PushNotificationListeningState
    {
        Listening,
        CannotListen,
        NotListening,
        /// <summary>
        /// Inactive and Suspended are aliases with equal values, so a switch cannot list both names
        /// of a pair as separate cases.
        /// </summary>
        Inactive = NotListening,
        Suspended = CannotListen
    }

    public interface IPushNotificationService
    {
        Task StartListening(CancellationToken ct);
        Task StopListening(CancellationToken ct);

        IObservable<PushNotificationData> ObservePushNotifications();
        /// <summary>
        /// Emits the current state first, then each change.
        /// </summary>
        IObservable<PushNotificationListeningState> GetAndObserveListeningState();
    }
}
