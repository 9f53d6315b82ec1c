// Part of the stand-in for the Windows Runtime.
namespace Windows.Devices.Input
{
	public enum PointerDeviceType
	{
		Touch = 0,
		Pen = 1,
		Mouse = 2,
	}
}
