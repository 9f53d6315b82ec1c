using System;
using Windows.Storage.Streams;
namespace velneNex.Umbrella.WinRT.Utilities.Core.Proximity
{
	/// <summary>
	/// Represents the definition of an NDEF message with its type and data.
	/// </summary>
    public interface INdefMessageData
    {
		/// <summary>
		/// Gets the message data.
		/// </summary>
		IBuffer Buffer { get; }

		/// <summary>
		/// Gets the message type.
		/// </summary>
		String MessageType { get; }
    }
}
