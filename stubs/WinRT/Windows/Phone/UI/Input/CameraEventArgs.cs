// Part of the stand-in for the Windows Runtime.
namespace Windows.Phone.UI.Input
{
	/// <summary>A press or release of the camera button.</summary>
	public sealed class CameraEventArgs
	{
		internal CameraEventArgs()
		{
		}
	}
}
