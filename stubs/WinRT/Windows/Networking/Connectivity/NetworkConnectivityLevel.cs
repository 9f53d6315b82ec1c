// Part of the stand-in for the Windows Runtime.
namespace Windows.Networking.Connectivity
{
	public enum NetworkConnectivityLevel
	{
		None = 0,
		LocalAccess = 1,
		ConstrainedInternetAccess = 2,
		InternetAccess = 3,
	}
}
