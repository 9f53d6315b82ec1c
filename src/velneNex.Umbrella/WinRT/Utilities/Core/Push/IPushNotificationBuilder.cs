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
namespace velneNex.Umbrella.WinRT.Utilities.Core.Push
{
	/// <summary>
	/// Represents the essentials method to build the relationship between the <see cref="IPushRegistrar"/> and the Push classes.
	/// </summary>
	public interface IPushNotificationBuilder : Builder.IBuilder
	{
		void SetPushEnabled(IObservable<bool> value);
		void SetRegistrar(IPushRegistrar registrar);
		void SetApplicationPushEnabled(IObservable<bool> value);
	}
}
