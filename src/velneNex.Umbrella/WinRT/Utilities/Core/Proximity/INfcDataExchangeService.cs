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
	public interface INfcDataExchangeService<TData>
		where TData : class
	{
		IObservable<TData> Inbound { get; }
		IObservable<bool> Send(TData data);
	}
}
