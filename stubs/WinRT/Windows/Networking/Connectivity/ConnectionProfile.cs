// Part of the stand-in for the Windows Runtime.
namespace Windows.Networking.Connectivity
{
	/// <summary>A network connection; the stand-in's one connection has internet access.</summary>
	public sealed class ConnectionProfile
	{
		internal ConnectionProfile(string profileName)
		{
			ProfileName = profileName;
		}

		public string ProfileName { get; }

		public NetworkConnectivityLevel GetNetworkConnectivityLevel() => NetworkConnectivityLevel.InternetAccess;
	}
}
