/*
 * Converts DesiredViewPosition to the Windows Placement used by launcher options.
 */
using Windows.UI.Popups;

namespace velneNex.Umbrella.Utilities.Tasks.Browser
{
	public static class BrowserExtensions
	{
		public static Placement ToSystem(this DesiredViewPosition value)
		{
			switch (value)
			{
				case DesiredViewPosition.NoPreference:
					return Placement.Default;
				case DesiredViewPosition.Above:
					return Placement.Above;
				case DesiredViewPosition.Below:
					return Placement.Below;
				case DesiredViewPosition.Left:
					return Placement.Left;
				case DesiredViewPosition.Right:
					return Placement.Right;
			}

			// Values outside the five known cases fall back to Placement.Default instead of
			// throwing, unlike the picker converters.
			return Placement.Default;
		}
	}
}
