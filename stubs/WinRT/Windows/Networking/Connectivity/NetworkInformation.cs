// Part of the stand-in for the Windows Runtime.
namespace Windows.Networking.Connectivity
{
	/// <summary>
	/// The machine's network state. The stand-in answers that the app is connected with internet access (the app's
	/// server may well be on this machine), and the state never changes, so <see cref="NetworkStatusChanged"/> is not raised.
	/// </summary>
	public static class NetworkInformation
	{
		private static readonly ConnectionProfile Internet = new ConnectionProfile("Ethernet");

		public static event NetworkStatusChangedEventHandler NetworkStatusChanged;

		public static ConnectionProfile GetInternetConnectionProfile() => Internet;
	}
}
