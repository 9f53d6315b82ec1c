using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using Windows.Networking.Proximity;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.WinRT.Utilities.Core.Proximity
{
	/// <summary>
	/// The Windows NFC service
	/// </summary>
	public class DeviceNfcService : INfcService
	{
		private readonly IScheduler _backgroundOperationScheduler;
		private readonly ProximityDevice _device;

		/// <summary>
		/// Create a new Windows NFC service
		/// </summary>
		/// <param name="backgroundOperationScheduler">The scheduler on which background operations run</param>
		/// <param name="device">The proximity device to use</param>
		public DeviceNfcService(IScheduler backgroundOperationScheduler, ProximityDevice device = null)
		{
			_backgroundOperationScheduler = backgroundOperationScheduler;
			// With no device given, the default proximity device is used; it may be null when the
			// phone has no NFC radio.
			_device = device ?? ProximityDevice.GetDefault();
		}

		/// <summary>
		/// <see cref="INfcService.Send"/>
		/// </summary>
		public IObservable<Unit> Send(Uri uri)
		{
			// Without a device, the call returns a sequence that never produces a value or
			// completes, so callers waiting on it wait forever.
			if (_device == null)
			{
				this.Log().Warn("No NFC device connected.  .Send() is ignored.");
				return Observable.Never<Unit>();
			}

			this.Log().Info("NFC Publishing uri '" + uri.AbsoluteUri + "'.");
			return _device.PublishUriMessage(uri, _backgroundOperationScheduler);
		}

		/// <summary>
		/// <see cref="INfcService.Send"/>
		/// </summary>
		public IObservable<Unit> Send(Func<INdefMessageData> dataFactory)
		{
			if (_device == null)
			{
				this.Log().Warn("No NFC device connected.  .Send() is ignored.");
				return Observable.Never<Unit>();
			}

			this.Log().Info("NFC Publishing custom NDEF message.");
			return _device.PublishMessage(dataFactory, _backgroundOperationScheduler);
		}

		/// <summary>
		/// <see cref="INfcService.ObserveIncoming"/>
		/// </summary>
		public IObservable<INdefMessageData> ObserveIncoming(string messageType = null)
		{
			// Same rule as Send: no device gives a silent, endless sequence rather than an error.
			if (_device == null)
			{
				this.Log().Warn("No NFC device connected.  .ObserveIncoming() is ignored.");
				return Observable.Never<INdefMessageData>();
			}

			this.Log().Info("NFC Waiting for custom NDEF message of type " + (messageType ?? "<null>"));
			return _device.SubscribeForNdefMessage(_backgroundOperationScheduler, messageType);
		}

		/// <summary>
		/// <see cref="INfcService.IsAvailable"/>
		/// </summary>
		public bool IsAvailable
		{
			get
			{
				// False when no device was given and no default device exists.
				return _device != null;
			}
		}

		/// <summary>
		/// Get the device being used
		/// </summary>
		public ProximityDevice Device
		{
			get { return _device; }
		}
	}
}
