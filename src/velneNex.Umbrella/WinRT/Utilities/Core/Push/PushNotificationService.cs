using System;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Text;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Networking.PushNotifications;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using System.Reactive.Linq;

using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using velneNex.Umbrella;

namespace velneNex.Umbrella.WinRT.Utilities.Core.Push
{
	/// <summary>
	/// Implementation of a <see cref="IPushNotificationService"/> using Microsoft Push Notification Service and Windows 8.1 &amp; Windows Phone 8.1.
	/// </summary>
	public class PushNotificationService : IPushNotificationService
	{
		private readonly CompositeDisposable _subscriptions = new CompositeDisposable(2);
		private readonly PushNotificationBuilder _builder = new PushNotificationBuilder();
		
		private readonly IScheduler _initScheduler;

		// Some operations (e.g. unregistration) needs to be executed into a rescheduled manner (i.e. from the dispatcher).
		// For this purpose, this one notifices of recycling to another thread and do not block the current one (i.e. the registration one)
		private readonly IScheduler _registrationScheduler;

		// Operations which needs to be executed onto the dispatcher thread (e.g. Event Handler)
		private readonly IScheduler _dispatcherScheduler;

		/// <summary>
		/// Creates a new instance of <see cref="PushNotificationService"/>.
		/// </summary>
		/// <param name="registration">Thread on which registration must be done.</param>
		/// <param name="initScheduler">Thread on which initialization must be done.</param>
		/// <param name="dispatcherScheduler">Thread on dispatcher (from which UI operation must be done).</param>
		public PushNotificationService(IScheduler registration, IScheduler initScheduler, IScheduler dispatcherScheduler)
		{
			_initScheduler = initScheduler;

			_registrationScheduler = registration;
			_dispatcherScheduler = dispatcherScheduler;
		}

		/// <see cref="IPushNotificationService.Configure"/>
		public void Configure(Action<IPushNotificationBuilder> selector)
		{
			// Configuration and the start of observation run on the init scheduler, so the
			// selector has set up the builder before Enabled is read.
			_initScheduler.Schedule(() =>
			{
				selector.Invoke(_builder);
				ObserveEnabled();
			});
		}

		#region Builder management
		private void ObserveEnabled()
		{
			// Each change of Enabled starts channel observation or unregisters; Switch stops
			// an earlier channel observation when a later value arrives.
			_builder.Enabled
				.ObserveOn(_registrationScheduler)
				.Select(isEnabled => isEnabled ? ObserveChannels() : UnregisterChannels())
				.Switch()
				.SubscribeOn(_initScheduler)
				.Subscribe(_ => this.Log().DebugFormat("Push notification status changed."), e => this.Log().Error("Push notification observation failed", e))
				.DisposeWith(_subscriptions);
		}

		private IAsyncValue<Unit> UnregisterChannels()
		{
			return _builder.Registrar.UnregisterDevice();
		}

		/// <summary>
		/// Observer channels evolution for current application
		/// </summary>
		/// <returns>Observation of the channels</returns>
		/// <remarks>
		/// See http://msdn.microsoft.com/en-us/library/windows/apps/hh913756.aspx for more details about channel management.
		/// </remarks>
		private IObservable<Unit> ObserveChannels()
		{
			// Each item pairs the previous and current flag, so the first value has Previous null;
			// the current flag decides between registering and unregistering.
			return _builder
				.ApplicationPushEnabled
				.DistinctUntilChanged()
				.Scan(
					new { Previous = (bool?) null, Current = (bool?) null},
					(p, n) => new { Previous = p.Current, Current = (bool?) n })
				.Select(n =>
				{
					// Need to register more channels
					if(n.Current.Value)
					{
						return ObserveChannel(async () => await PushNotificationChannelManager.CreatePushNotificationChannelForApplicationAsync());
					}
					// Need to unregister channel
					else
					{
						return _builder.Registrar.UnregisterDevice();
					}
				})
				.Switch();
		}

		private IObservable<Unit> ObserveChannel(Func<Task<PushNotificationChannel>> channelBuilder)
		{
			return Observable
				.Create<PushNotificationChannel>(observer =>
				{
					// Will be use to manage refresh disposable subscription
					var current = new SerialDisposable();

					// Declared before assignment so the lambda can reschedule itself by name.
					Action refresh = null;
					// Assigning into the SerialDisposable disposes the pending request of the
					// previous refresh, so only one channel request is alive at a time.
					refresh = () => current.Disposable = AsyncValue
						.FromAsync(async () =>
							{
								// The next refresh is planned at the channel's expiration time, so
								// a new channel is fetched and pushed before the current one
								// lapses.
								var channel = await channelBuilder();

								// Plan refresh
								_registrationScheduler.Schedule(channel.ExpirationTime, refresh);

								// Notify about new channel
								observer.OnNext(channel);

								return channel;
							})
						.Subscribe(
							c => this.Log().DebugFormat("Channel uri updated [exp:{0}, {1}]", c.ExpirationTime, c.Uri),
							e =>
							{
								this.Log().Error(e);
								observer.OnError(e);
							});

					// Run initial refresh
					refresh();
					// Disposing this stops the in-flight request; a refresh already scheduled on
					// the registration scheduler is not held here.
					return current; // This will ensure token refresh subsription will be cleanup on dispose.
				})
				// Now that we have a channel, we listen it and register.
				.SelectManyDisposePrevious(channel => 
					_builder
						.Registrar
						.RegisterDevice(channel.Uri)
						.SelectMany(_ => ObserveNotifications(channel)));
		}

		private IObservable<Unit> ObserveNotifications(PushNotificationChannel channel)
		{
			// The handler is attached and removed on the dispatcher scheduler, and logging happens
			// there too, before moving back to the registration scheduler.
			return Observable
				.FromEventPattern<TypedEventHandler<PushNotificationChannel, PushNotificationReceivedEventArgs>, PushNotificationReceivedEventArgs>(
					e => channel.PushNotificationReceived += e,
					e => channel.PushNotificationReceived -= e,
					_dispatcherScheduler)
				.ObserveOn(_dispatcherScheduler)
				.Do(e => this.Log().DebugFormat("Received push notification [{0}]", FormatPush(e.EventArgs)))
				.ObserveOn(_registrationScheduler)
				.SelectUnit();
		}

		/// <summary>
		/// Formatting a notification
		/// </summary>
		/// <param name="notification">Notification to format</param>
		/// <returns>The formatted notification content</returns>
		private string FormatPush(PushNotificationReceivedEventArgs notification)
		{
			var builder = new StringBuilder();

			builder.AppendLine("Received " + notification.NotificationType);
			// Other notification types only get the "Received" line.
			switch(notification.NotificationType)
			{
				case PushNotificationType.Badge:
					builder.AppendLine("Badge notification: " + notification.BadgeNotification.Content.GetXml());
					break;
				case PushNotificationType.Raw:
					builder.AppendLine("Raw notification: " + notification.RawNotification.Content);
					break;
				case PushNotificationType.Tile:
					builder.AppendLine("Tile notification: " + notification.TileNotification.Content.GetXml());
					break;
				case PushNotificationType.Toast:
					builder.AppendLine("Toast notification: " + notification.ToastNotification.Content.GetXml());
					break;
			}

			return builder.ToString();
		}
		#endregion
	}
}
