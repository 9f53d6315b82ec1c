// Part of the stand-in for the Windows Runtime.
using Windows.Storage.Streams;

namespace Windows.Networking.Proximity
{
	/// <summary>A message received from a nearby device.</summary>
	public sealed class ProximityMessage
	{
		private ProximityMessage()
		{
		}

		public string MessageType { get; }
		public IBuffer Data { get; }
	}
}
