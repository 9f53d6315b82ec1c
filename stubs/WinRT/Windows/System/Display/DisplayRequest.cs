// Part of the stand-in for the Windows Runtime.
namespace Windows.System.Display
{
	/// <summary>Keeps the screen on. Only its namespace is used: ImageEx imports it.</summary>
	public sealed class DisplayRequest
	{
	}
}
