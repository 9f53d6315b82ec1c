// Part of the stand-in for the Windows Runtime.
using Windows.Foundation;
using Windows.UI.Popups;

namespace Windows.System
{
	/// <summary>Where the launch confirmation would be shown.</summary>
	public sealed class LauncherUIOptions
	{
		public Point? InvocationPoint { get; set; }

		public Placement PreferredPlacement { get; set; }

		public Rect? SelectionRect { get; set; }
	}
}
