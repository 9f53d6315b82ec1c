using System;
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
	public interface INfcDataTranslator<TData>
		where TData : class
	{
		string NdefMessageType { get; }
		TData TranslateIncomingMessage(INdefMessageData message);
		INdefMessageData CreateAckMessage(INdefMessageData originalMessage);
		INdefMessageData CreateDataMessage(TData data);
		Uri CreateFallbackUri(TData data);
		bool IsAckMessage(INdefMessageData ackMessage, INdefMessageData originalMessage);
		bool IsAckMode(INdefMessageData message);
	}
}
