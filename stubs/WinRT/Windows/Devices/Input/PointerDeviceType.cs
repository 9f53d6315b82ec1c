// Part of the stand-in for the Windows Runtime.
namespace Windows.Devices.Input
{
	public enum PointerDeviceType
	{
		Touch = 0,
		Mouse = 2,
	}
}
