/*
 * Cancellable async calls that get a push registration id, register that id with a channel, or
 * unregister it.
 */
using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Services.Contract.Push
{
    public interface IPushNotificationClient
    {
        Task<string> GetPushRegistrationId(CancellationToken ct);
        Task RegisterPushNotification(CancellationToken ct, string registrationId, string channel);
        Task UnregisterPushNotification(CancellationToken ct, string registrationId);
    }
}
