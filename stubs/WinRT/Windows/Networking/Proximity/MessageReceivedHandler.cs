// Part of the stand-in for the Windows Runtime.
namespace Windows.Networking.Proximity
{
	public delegate void MessageReceivedHandler(ProximityDevice sender, ProximityMessage message);
}
