using System;
using System.Reactive;
#if NETFX_CORE && !WINDOWS_PHONE
using Windows.System.UserProfile;
#else
using Windows.Phone.Storage;
using Windows.Graphics.Imaging;
using Windows.UI;
using Windows.Phone.System.UserProfile;
using Windows.UI.Notifications;
#endif
namespace velneNex.Umbrella.WinRT.Utilities.Core.Proximity
{
	/// <summary>
	/// Provides access and monitoring of the NFC status for proximity device transfers.
	/// </summary>
	public interface INfcService
	{
		/// <summary>
		/// Gets a boolean indicating if the NFC service is available.
		/// </summary>
		bool IsAvailable { get; }

		/// <summary>
		/// Requests emission of a Uri.
		/// </summary>
		/// <param name="uri">Specifies the Uri.</param>
		IObservable<Unit> Send(Uri uri);

		IObservable<Unit> Send(Func<INdefMessageData> dataFactory);

		/// <summary>
		/// Observes any incoming NFC message.
		/// </summary>
		/// <param name="messageType">Specifies the type of messages to observe. If null, defaults to "NDEF" messages.</param>
		IObservable<INdefMessageData> ObserveIncoming(string messageType = null);
	}
}
