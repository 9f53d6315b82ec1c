using System;
using System.Linq;
using velneNex.Umbrella;
using System.Reactive;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Windows.Networking.Proximity;
using Windows.Storage.Streams;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using CommonServiceLocator;

namespace velneNex.Umbrella.WinRT.Utilities.Core.Proximity
{
	/// <summary>
	/// Addition methods to the <see cref="ProximityDevice"/> object.
	/// </summary>
	public static class ProximityDeviceExtensions
	{
		/// <summary>
		/// Publishes a binary message to nearby devices.
		/// </summary>
		/// <param name="device">The device</param>
		/// <param name="messageBuilder">A partial message that defines a message type.</param>
		/// <returns>An observable of <see cref="Unit"/> that emits a value each time the message is successfully transmitted.</returns>
		public static IObservable<Unit> PublishMessage(
			this ProximityDevice device,
			Func<INdefMessageData> messageBuilder,
			IScheduler startPublishingScheduler)
		{
			// Each subscription gets its own publication, started on the given scheduler;
			// disposing it either cancels the pending start or stops the published message.
			return Observable.Create<Unit>(observer => new MessageBufferPublicationSubscription(
				observer,
				device,
				messageBuilder,
				startPublishingScheduler));
		}

		/// <summary>
		/// Publishes a partial message to nearby devices.
		/// </summary>
		/// <param name="device">The device</param>
		/// <returns>An observable of <see cref="Unit"/> that emits a value each time the message is successfully transmitted.</returns>
		public static IObservable<Unit> PublishUriMessage(
			this ProximityDevice device,
			Uri uri,
			IScheduler startPublishingScheduler)
		{
			// Same lifetime as PublishMessage: one URI publication per subscription, removed when
			// the subscription is disposed.
			return Observable.Create<Unit>(observer => new UriPublicationSubscription(
				observer,
				device,
				uri,
				startPublishingScheduler));
		}

		/// <summary>
		/// Subscribes for a specific NDEF message type within range.
		/// </summary>
		/// <param name="startSubscriptionScheduler">The scheduler used to start the subscription.</param>
		/// <returns>An observable of the NDEF message data.</returns>
		public static IObservable<INdefMessageData> SubscribeForNdefMessage(this ProximityDevice device, IScheduler startSubscriptionScheduler, String messageType = null)
		{
			// An empty string is treated like null, so both fall back to the "NDEF" message type.
			if (string.IsNullOrEmpty(messageType))
			{
				messageType = "NDEF";
			}

			return Observable.Create<INdefMessageData>(observer => new SubscribeForCustomMessageSubscription
				(observer, device, startSubscriptionScheduler, messageType));
		}

		/// <summary>
		/// Holds one binary publication. Dispose has two cases: before the scheduled start runs it
		/// cancels the start, and after it runs it stops the message by its id.
		/// </summary>
		private class MessageBufferPublicationSubscription : IDisposable
		{
			private object _gate = new object();
			private readonly ProximityDevice _device;
			private long? _messageId;
			private volatile IDisposable _scheduled;
			private readonly velneNex.Umbrella.Logging.ILog _log;

			[SuppressMessage("velnenex.Usage", "NV0018:DoNotUseSynchronizationPrimitives", Justification = "Framework level code")]
			internal MessageBufferPublicationSubscription(
				IObserver<Unit> observer, 
				ProximityDevice device,
				 Func<INdefMessageData> messageBuilder,
				IScheduler startPublishingScheduler)
			{
				_log = LogExtensionPoint.Log(this);
				_device = device;
				// The builder delegate is invoked on the scheduler rather than at subscribe time,
				// so the message content is read only when publishing really starts.
				var scheduled = startPublishingScheduler.Schedule(() =>
				{
					var messageData = messageBuilder.Invoke();

					// Clearing the scheduled handle and storing the id under the same lock as
					// Dispose means Dispose sees either a pending start or a published id, never a
					// state in between.
					lock (_gate)
					{
						_scheduled = null;
						_messageId = device.PublishBinaryMessage(messageData.MessageType, messageData.Buffer,
							(d, msgId) => {
								// This runs on each transmission to a nearby device, so the
								// observer can receive many values; the sequence is never
								// completed here.
								Log("NDEF message for publication #" + this._messageId + ": MESSAGE SENT!");

								observer.OnNext();
							});
					}
					Log("NDEF message publication #" + _messageId);
				});
				lock (_gate)
				{
					if (_messageId == null)
					{
						_scheduled = scheduled;
					}
				}
			}

			private void Log(string msg)
			{
				if (_log.IsDebugEnabled)
				{
					_log.Debug(msg);
				}
			}

			[SuppressMessage("velnenex.Usage", "NV0018:DoNotUseSynchronizationPrimitives", Justification = "Framework level code")]
			public void Dispose()
			{
				Log("NDEF stopping publication #" + this._messageId);
				lock (_gate)
				{

					// A non-null handle means publishing has not started yet, so there is no
					// message id to stop.
					if (_scheduled != null)
					{
						_scheduled.Dispose();
					}
					else if (_messageId != null)
					{
						_device.StopPublishingMessage(_messageId.Value);
					}
				}
			}
		}

		private class UriPublicationSubscription : IDisposable
		{
			private readonly ProximityDevice _device;
			private long? _messageId;
			private volatile IDisposable _scheduled;

			private readonly object _gate = new object();

			[SuppressMessage("velnenex.Usage", "NV0018:DoNotUseSynchronizationPrimitives", Justification = "Framework level code")]
			internal UriPublicationSubscription(
				IObserver<Unit> observer, ProximityDevice device,
				Uri uri,
				IScheduler startPublishingScheduler)
			{
				
				_device = device;
				// The publication is registered under the lock so a concurrent Dispose cannot run
				// between clearing the handle and recording the id.
				var scheduled = startPublishingScheduler.Schedule(() =>
				{
					lock (_gate)
					{
						_scheduled = null;
						_messageId = device.PublishUriMessage(uri, (d, msgId) => observer.OnNext());
					}
				});
				lock (_gate)
				{
					if (_messageId == null)
					{
						_scheduled = scheduled;
					}
				}
			}

			[SuppressMessage("velnenex.Usage", "NV0018:DoNotUseSynchronizationPrimitives", Justification = "Framework level code")]
			public void Dispose()
			{
				lock (_gate)
				{
					if (_scheduled != null)
					{
						_scheduled.Dispose();
					}
					else if (_messageId != null)
					{
						_device.StopPublishingMessage(_messageId.Value);
					}
				}
			}
		}

		private class SubscribeForCustomMessageSubscription : IDisposable
		{
			private readonly ProximityDevice _device;
			private long? _subscriptionId;
			private volatile IDisposable _scheduled;

			private readonly object _gate = new object();

			[SuppressMessage("velnenex.Usage", "NV0018:DoNotUseSynchronizationPrimitives", Justification = "Framework level code")]
			internal SubscribeForCustomMessageSubscription(IObserver<INdefMessageData> observer, ProximityDevice device, IScheduler startPublishingScheduler, string messageType)
			{
				_device = device;
				// The subscription is registered under the same lock as Dispose, following the
				// same pending-start or registered-id rule as the publishers.
				var scheduled = startPublishingScheduler.Schedule(() =>
				{
					lock (_gate)
					{
						_scheduled = null;
						_subscriptionId = device.SubscribeForMessage(messageType, (d, msg) =>
						{
							// Each received message is wrapped with its data and type, and the
							// observer stays open for further messages.
							observer.OnNext(new NdefMessageData(msg.Data, msg.MessageType));
						});
					}
				});
				lock (_gate)
				{
					if (_subscriptionId == null)
					{
						_scheduled = scheduled;
					}
				}
			}

			[SuppressMessage("velnenex.Usage", "NV0018:DoNotUseSynchronizationPrimitives", Justification = "Framework level code")]
			public void Dispose()
			{
				lock (_gate)
				{
					if (_scheduled != null)
					{
						_scheduled.Dispose();
					}
					else if (_subscriptionId != null)
					{
						_device.StopSubscribingForMessage(_subscriptionId.Value);
					}
				}
			}
		}

	}

	/// <summary>
	/// The default implementation for the <see cref="INdefMessageData"/> abstraction.
	/// </summary>
	public class NdefMessageData : INdefMessageData
	{
		/// <summary>
		/// Creates an instance of the <see cref="NdefMessageData"/> type.
		/// </summary>
		/// <param name="buffer">The buffer of data.</param>
		/// <param name="messageType">The type of the message.</param>
		public NdefMessageData(IBuffer buffer, string messageType)
		{
			MessageType = messageType;
			Buffer = buffer;
		}


		/// <summary>
		/// <see cref="INdefMessageData.Buffer"/>
		/// </summary>
		public IBuffer Buffer { get; private set; }


		/// <summary>
		/// <see cref="INdefMessageData.MessageType"/>
		/// </summary>
		public string MessageType { get; private set; }
	}


	/// <summary>
	/// Some utilities for dealing with NFC data transfer based on the WINRT API.
	/// </summary>
	public static class ProximityDeviceManager
	{
		/// <summary>
		/// Observes the presentation of a device ready to publishes messages.
		/// </summary>
		public static IObservable<Unit> PublishUri(
			Uri uri,
			IScheduler publishScheduler = null)
		{
			if (publishScheduler == null)
			{
				publishScheduler = Schedulers.Default;
			}

			// Errors from GetDefault are swallowed, so a device without a proximity device emits
			// nothing here and no error reaches the subscriber.
			return Observable.Create<ProximityDevice>(observer => publishScheduler.Schedule(() =>
			{
				try
				{
					var d = ProximityDevice.GetDefault();
					observer.OnNext(d);
				}
				catch (Exception)
				{
					/* nop */
				}
			}))
			.Trim()
			.SelectMany(device => device.PublishUriMessage(uri, Scheduler.Immediate))
			;
		}

		/// <summary>
		/// Gets a boolean indicating if the NFC monitoring is effectively available.
		/// </summary>
		public static bool IsProximityDeviceAvailable
		{
			get
			{
				// GetDefault can return null when no proximity device exists, which maps to false.
				return ProximityDevice.GetDefault().SelectOrDefault(proximityDevice => proximityDevice != null, false);
			}
		}
	}

}
