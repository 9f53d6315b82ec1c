// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using Windows.Storage.Streams;

namespace Windows.Networking.Proximity
{
	/// <summary>
	/// The NFC radio. This machine has none: <see cref="GetDefault"/> answers null, as the platform does on a phone
	/// without NFC. A device keeps what it is given (publications and subscriptions) until they are stopped.
	/// </summary>
	public sealed class ProximityDevice
	{
		private readonly object _gate = new object();
		private readonly Dictionary<long, KeyValuePair<string, object>> _publications = new Dictionary<long, KeyValuePair<string, object>>();
		private readonly Dictionary<long, KeyValuePair<string, MessageReceivedHandler>> _subscriptions = new Dictionary<long, KeyValuePair<string, MessageReceivedHandler>>();
		private long _lastId;

		private ProximityDevice()
		{
		}

		public static ProximityDevice GetDefault() => null;

		public long PublishBinaryMessage(string messageType, IBuffer message, MessageTransmittedHandler messageTransmittedHandler)
		{
			if (messageType == null) throw new ArgumentNullException(nameof(messageType));
			if (message == null) throw new ArgumentNullException(nameof(message));
			return Keep(_publications, messageType, message);
		}

		public long PublishUriMessage(Uri message, MessageTransmittedHandler messageTransmittedHandler)
		{
			if (message == null) throw new ArgumentNullException(nameof(message));
			return Keep(_publications, "WindowsUri", message);
		}

		public void StopPublishingMessage(long messageId)
		{
			lock (_gate) _publications.Remove(messageId);
		}

		public long SubscribeForMessage(string messageType, MessageReceivedHandler messageReceivedHandler)
		{
			if (messageType == null) throw new ArgumentNullException(nameof(messageType));
			if (messageReceivedHandler == null) throw new ArgumentNullException(nameof(messageReceivedHandler));
			return Keep(_subscriptions, messageType, messageReceivedHandler);
		}

		public void StopSubscribingForMessage(long subscriptionId)
		{
			lock (_gate) _subscriptions.Remove(subscriptionId);
		}

		private long Keep<T>(Dictionary<long, KeyValuePair<string, T>> into, string type, T value)
		{
			lock (_gate)
			{
				var id = ++_lastId;
				into[id] = new KeyValuePair<string, T>(type, value);
				return id;
			}
		}
	}
}
