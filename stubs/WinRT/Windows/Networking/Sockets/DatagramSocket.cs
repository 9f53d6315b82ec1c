// Part of the stand-in for the Windows Runtime.
using System;
using System.Globalization;
using System.Net.Sockets;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Networking.Sockets
{
	/// <summary>A UDP socket, over System.Net.Sockets: once connected, each write to <see cref="OutputStream"/> sends one datagram.</summary>
	public sealed class DatagramSocket : IDisposable
	{
		private readonly UdpClient _client = new UdpClient();

		public DatagramSocket()
		{
			OutputStream = new DatagramOutputStream(_client);
		}

		public IOutputStream OutputStream { get; }

		public IAsyncAction ConnectAsync(HostName remoteHostName, string remoteServiceName)
		{
			if (remoteHostName == null) throw new ArgumentNullException(nameof(remoteHostName));
			// Only a numeric port is accepted here, and any other text throws FormatException; the
			// platform also takes a service name, such as "http", for remoteServiceName.
			var port = int.Parse(remoteServiceName, NumberStyles.Integer, CultureInfo.InvariantCulture);
			return AsyncInfo.Run(async ct =>
			{
				var addresses = await global::System.Net.Dns.GetHostAddressesAsync(remoteHostName.RawName, ct).ConfigureAwait(false);
				if (addresses.Length == 0) throw new SocketException((int)SocketError.HostNotFound);
				_client.Connect(addresses[0], port);
			});
		}

		public void Dispose() => _client.Dispose();
	}
}
