using System;
using System.Diagnostics.CodeAnalysis;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.WinRT.Utilities.Core.Proximity
{
	/// <summary>
	/// A data exchange service built on the NFC service
	/// </summary>
	/// <typeparam name="TData">The type of the exchanged data</typeparam>
	public class NfcDataExchangeService<TData> : INfcDataExchangeService<TData>, IDisposable where TData : class
	{
		private readonly INfcService _nfcService;
		private readonly INfcDataTranslator<TData> _translator;
		private readonly TimeSpan _timeoutForAckOnSending;
		private readonly IScheduler _timeoutScheduler;
		private readonly IObservable<TData> _inboundData;
		private readonly CompositeDisposable _ackSubscriptions = new CompositeDisposable(4);


		/// <summary>
		/// Create a new instance
		/// </summary>
		/// <param name="nfcService">The underlying NFC service</param>
		/// <param name="translator">The NFC data translator that converts TData into NDEF messages.</param>
		/// <param name="timeoutScheduler">The scheduler to use for timeout work</param>
		/// <param name="timeoutForAckOnSending">The timeout to wait for a response when sending (defaults to 800ms)</param>
		public NfcDataExchangeService(INfcService nfcService, INfcDataTranslator<TData> translator, IScheduler timeoutScheduler, TimeSpan? timeoutForAckOnSending = null)
		{
			_nfcService = nfcService;
			_translator = translator;
			// When no timeout is given, the ack wait is 800 ms, both for sending acks and for
			// waiting on them.
			_timeoutForAckOnSending = timeoutForAckOnSending ?? TimeSpan.FromMilliseconds(800);
			_timeoutScheduler = timeoutScheduler;

			// Ack messages are filtered out here so that only data reaches subscribers. Publish
			// with RefCount shares one NFC subscription among all subscribers and drops it when
			// the last one leaves.
			_inboundData = _nfcService.ObserveIncoming(_translator.NdefMessageType)
			 .Do(_ => this.Log().Debug("NfcData: Got incoming message"))
			 .Where(msg => !_translator.IsAckMode(msg))
			 .Select(TranslateMessageAndSendAck)
			 .Publish()
			 .RefCount();
		}

		/// <summary>
		/// <see cref="INfcDataExchangeService{TData}.Inbound"/>
		/// </summary>
		public IObservable<TData> Inbound { get { return _inboundData.Trim(); } }

		[SuppressMessage("velnenex.Usage", "NV0001:SpecifySchedulerWhenAvailable", Justification = "Fire and forget subscription")]
		private TData TranslateMessageAndSendAck(INdefMessageData msg)
		{
			var translated = _translator.TranslateIncomingMessage(msg);
			// When the translator returns null, no ack is sent and null is passed on to Inbound.
			if (translated == null)
				return default(TData);

			IDisposable ackSubscription = null;
			// Every translated message triggers an ack send as part of Select, so each subscriber
			// count change does not duplicate it, but every delivered message does.
			ackSubscription = _nfcService
				.Send(() => _translator.CreateAckMessage(msg)) // <-- Intentional side-effect on inbound message!
				.Do(_ => this.Log().Debug("NfcData: Sent ACK for transmission."))
				.AsAsyncValue()  // Don't really care about ack... no scheduling required...
				.SelectCompletedAsUnit()
				.Timeout(_timeoutForAckOnSending)
				.Subscribe(
					_ => _ackSubscriptions.Remove(ackSubscription),
					ex => this.Log().Error("Failed to send ack", ex));

			// Added after Subscribe, so if the ack completes synchronously, Remove runs before Add
			// and the subscription stays in the set until Dispose.
			_ackSubscriptions.Add(ackSubscription);

			return translated;
		}

		/// <summary>
		/// <see cref="INfcDataExchangeService{TData}.Send"/>
		/// </summary>
		public IObservable<bool> Send(TData data)
		{
			var msg = _translator.CreateDataMessage(data);
			return _nfcService
				.Send(() => msg)
				.MinDelaySample(TimeSpan.FromSeconds(1.5), Schedulers.Default) // We give the chance at the peer to get ready for the ack
				.SelectMany(__ => _nfcService.ObserveIncoming(_translator.NdefMessageType)
					.Where(ackMsg => _translator.IsAckMessage(ackMsg, msg))
					.Select(_ =>
					{
						this.Log().Debug("NfcData: Received ACK for transmission.  Transmitted directly with success.");
						return true;
					})
					.Take(1)
					.Timeout(_timeoutForAckOnSending, _nfcService.Send(_translator.CreateFallbackUri(data)).Select(_ =>
						{
							this.Log().Debug("NfcData: No ACK received.  Sent using fallback value.");
							return false;
						}), _timeoutScheduler));
		}

		/// <summary>
		/// <see cref="IDisposable.Dispose"/>
		/// </summary>
		public void Dispose()
		{
			// Stops ack sends still in progress.
			_ackSubscriptions.Dispose();
		}
	}
}
