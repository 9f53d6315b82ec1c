// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.Phone.UI.Input
{
	/// <summary>
	/// The phone's hardware buttons. This machine has none: the host (or a test) presses them through
	/// <see cref="PressBack"/> and <see cref="PressCamera"/>.
	/// </summary>
	public static class HardwareButtons
	{
		public static event EventHandler<BackPressedEventArgs> BackPressed;
		public static event EventHandler<CameraEventArgs> CameraHalfPressed;
		public static event EventHandler<CameraEventArgs> CameraPressed;
		public static event EventHandler<CameraEventArgs> CameraReleased;

		/// <summary>Stand-in only: presses the back button; true when a handler handled it (else the app would leave).</summary>
		public static bool PressBack()
		{
			var args = new BackPressedEventArgs();
			BackPressed?.Invoke(null, args);
			return args.Handled;
		}

		/// <summary>Stand-in only: half-presses, presses and releases the camera button.</summary>
		public static void PressCamera()
		{
			CameraHalfPressed?.Invoke(null, new CameraEventArgs());
			CameraPressed?.Invoke(null, new CameraEventArgs());
			CameraReleased?.Invoke(null, new CameraEventArgs());
		}
	}
}
