/*
 * Implements the push notification receiver contract for a platform without push support: each of
 * the four members throws NotImplementedException as soon as it is called, before any Task or
 * observable exists, so callers get the failure synchronously rather than when awaiting or
 * subscribing.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Services.Contract.Push;

namespace velneNex.Umbrella.Services.Push
{
	public class PushNotificationReceiver : IPushNotificationReceiver
	{
		public Task<string> OpenChannel(CancellationToken ct)
		{
			throw new NotImplementedException("PushNotificationReceiver is not supported on this platform.");
		}
		public Task CloseChannel(CancellationToken ct)
		{
			throw new NotImplementedException("PushNotificationReceiver is not supported on this platform.");
		}
		public IObservable<PushNotificationData> ObservePushNotifications()
		{
			throw new NotImplementedException("PushNotificationReceiver is not supported on this platform.");
		}
		public IObservable<bool> ObserveCanReceivePushNotifications()
		{
			throw new NotImplementedException("PushNotificationReceiver is not supported on this platform.");
		}
	}
}
