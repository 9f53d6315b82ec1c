using System;
#if NETFX_CORE && !WINDOWS_PHONE
using Windows.Foundation;
using Windows.UI.Input;
using Windows.UI.Core;
#else
using velneNex.Umbrella.Presentation.Light;
using Windows.Phone.Storage;
using Windows.Graphics.Imaging;
using Windows.UI;
using Windows.Phone.System.UserProfile;
using Windows.UI.Notifications;
#endif
namespace velneNex.Umbrella.WinRT.Utilities.Core.Services.Input
{
	/// <summary>
	/// Represents the essentials methods to monitor inputs (pointer) on the device for operations to detect idle state.
	/// </summary>
	public interface IInputService
	{
		/// <summary>
		/// Gets the position of the pointer as an observable event.
		/// </summary>
		IObservable<Point> PointerPosition();

		/// <summary>
		/// Starts the monitoring of the pointer position
		/// </summary>
		void StartMonitoringPointerPosition();

		/// <summary>
		/// Stops the monitoring of the pointer position
		/// </summary>
		void StopMonitoringPointerPosition();
	}
}
