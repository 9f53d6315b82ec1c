/*
 * Opens the push channel, which returns a string, closes it, and streams received notifications
 * and whether they can be received.
 */
using System;
using System.Reactive;
using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Services.Contract.Push
{
    public interface IPushNotificationReceiver
    {
        Task<string> OpenChannel(CancellationToken ct);
        Task CloseChannel(CancellationToken ct);
        IObservable<PushNotificationData> ObservePushNotifications();
        IObservable<bool> ObserveCanReceivePushNotifications();
    }
}
