// Part of the stand-in for the Windows Runtime.
namespace Windows.Networking.Connectivity
{
	public delegate void NetworkStatusChangedEventHandler(object sender);
}
