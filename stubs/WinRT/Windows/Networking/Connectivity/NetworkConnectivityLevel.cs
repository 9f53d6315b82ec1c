// Part of the stand-in for the Windows Runtime.
namespace Windows.Networking.Connectivity
{
	public enum NetworkConnectivityLevel
	{
		None = 0,
		InternetAccess = 3,
	}
}
