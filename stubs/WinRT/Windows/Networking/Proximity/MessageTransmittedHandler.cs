// Part of the stand-in for the Windows Runtime.
namespace Windows.Networking.Proximity
{
	public delegate void MessageTransmittedHandler(ProximityDevice sender, long messageId);
}
