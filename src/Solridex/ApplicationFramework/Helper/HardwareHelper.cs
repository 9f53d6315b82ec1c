/*
 * Holds device flags fixed once by the static constructor, which marks the device as Windows
 * mobile, so IsPhone reads true.
 */
namespace ApplicationFramework.Helper
{
	/// <summary>
	/// A helper to give us informations about the device.
	/// </summary>
   public static class HardwareHelper
	{
      static HardwareHelper()
      {
         IsWindows = true;
         IsWindowsMobile = true;
         // Must follow the IsWindowsMobile assignment, which keeps these two flags opposite.
         IsWindowsDesktopOrTablet = !IsWindowsMobile;
      }

      public static bool IsIphone { get; private set; }

      public static bool IsWindows { get; private set; }

      public static bool IsWindowsMobile { get; private set; }

      public static bool IsWindowsDesktopOrTablet { get; private set; }

      public static bool IsPhone => IsIphone || IsWindowsMobile;
   }
}
