using Windows.UI.Xaml;

namespace velneNex.Umbrella.Services
{
	public static class HardwareHelper
	{
		private static bool GetHasTouch()
		{
			// Always true on every device; see the reasons below.
			return true; //touch capabilities detection is not reliable:
					  //IsTouchSupported always true on Windows 8 since there is no way yet to detect touch disabling in BIOS
					  //Tablet Mode not available on WP8.x
					  //WP8.x emulator report incorrectly touch disabling as well.
					  //only on WP8.x device, the reliable way is to try to subscribe to touch events
					  // => as a result we assume all are supported and let the OS do the job.
		}

		private static bool GetIsHandheld()
		{
			// Always true, so callers never take a non-handheld path.
			return true;	//Windows 8.1 and Phone 8.1 support only this uix
		}

		/// <summary>
		/// Indique si l'application tourne sur un téléphone ou une tablette.
		/// </summary>
		public static bool HasTouch { get; } = GetHasTouch();

		/// <summary>
		/// Indique si l'application tourne sur un PC natif ou une tablette en mode tablette.
		/// </summary>
		public static bool IsHandheld { get; } = GetIsHandheld();
	}
}
