// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.Phone.UI.Input
{
	/// <summary>
	/// The phone's hardware buttons. This machine has none, so the events are never raised.
	/// </summary>
	public static class HardwareButtons
	{
		public static event EventHandler<BackPressedEventArgs> BackPressed;
		public static event EventHandler<CameraEventArgs> CameraHalfPressed;
		public static event EventHandler<CameraEventArgs> CameraPressed;
		public static event EventHandler<CameraEventArgs> CameraReleased;
	}
}
