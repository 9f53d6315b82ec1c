using System;

namespace velneNex.Umbrella.Collections
{
	/// <summary>
	/// Helpers to raise events.
	/// </summary>
	public static class EventExtensions
	{
		/// <summary>
		/// Raises the event when it has handlers.
		/// </summary>
		public static void Raise<TEventArgs>(EventHandler<TEventArgs> handler, object sender, TEventArgs args)
		{
			handler?.Invoke(sender, args);
		}
	}
}
