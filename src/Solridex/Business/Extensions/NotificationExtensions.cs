using System.Reactive;

namespace Solridex.Business.Extensions
{
    public static class NotificationExtensions
    {
        /// <summary>
        /// {T} represents the Notification is a value/onnext notification.
        /// </summary>
        public static bool IsValid<T>(this Notification<T> notification)
        {
            // Only OnNext carries a value, so in practice this is true only for OnNext
            // notifications.
            return (notification.Kind == NotificationKind.OnCompleted || notification.Kind == NotificationKind.OnNext) && notification.HasValue;
        }
    }
}
