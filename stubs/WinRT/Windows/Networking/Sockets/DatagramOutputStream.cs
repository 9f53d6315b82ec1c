// Part of the stand-in for the Windows Runtime.
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Networking.Sockets
{
	/// <summary>The output of a connected datagram socket: each buffer written is sent as one datagram.</summary>
	internal sealed class DatagramOutputStream : IOutputStream
	{
		private readonly UdpClient _client;

		public DatagramOutputStream(UdpClient client)
		{
			_client = client;
		}

		public IAsyncOperationWithProgress<uint, uint> WriteAsync(IBuffer buffer)
		{
			if (buffer == null) throw new ArgumentNullException(nameof(buffer));
			var bytes = buffer.ToArray();
			return AsyncInfo.Run<uint, uint>(async (ct, progress) =>
			{
				var sent = await _client.SendAsync(bytes, ct).ConfigureAwait(false);
				progress.Report((uint)sent);
				return (uint)sent;
			});
		}

		public IAsyncOperation<bool> FlushAsync() => AsyncInfo.FromResult(true);

		public void Dispose()
		{
		}
	}
}
