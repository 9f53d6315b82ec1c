using System;
using velneNex.Umbrella.Presentation.Light;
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
	/// Represents the essentials methods for push notifications management.
	/// </summary>
	public interface IPushNotificationService
	{
		/// <summary>
		/// Builds the push notification service.
		/// </summary>
		void Configure(Action<IPushNotificationBuilder> selector);
	}
}
