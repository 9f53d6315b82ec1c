// Part of the stand-in for the Windows Runtime.
namespace Windows.System
{
	/// <summary>Where the launch confirmation would be shown.</summary>
	public sealed class LauncherUIOptions
	{
	}
}
