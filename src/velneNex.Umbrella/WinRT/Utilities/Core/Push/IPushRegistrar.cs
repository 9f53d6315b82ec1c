using System.Reactive;

namespace velneNex.Umbrella.WinRT.Utilities.Core.Push
{
	/// <summary>
	/// Represents the essentials methods to register the device for push notifications.
	/// </summary>
	public interface IPushRegistrar
	{
		/// <summary>
		/// Registers the device with its push channel.
		/// </summary>
		/// <param name="channelUri">The push channel URI.</param>
		/// <param name="context">The registration context.</param>
		IAsyncValue<Unit> RegisterDevice(string channelUri, string context = null);

		/// <summary>
		/// Unregisters the device.
		/// </summary>
		/// <param name="context">The registration context.</param>
		IAsyncValue<Unit> UnregisterDevice(string context = null);
	}
}
