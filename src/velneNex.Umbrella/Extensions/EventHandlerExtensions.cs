using System;

namespace velneNex.Umbrella.Extensions
{
	/// <summary>
	/// Raising events without null checks.
	/// </summary>
	public static class EventHandlerExtensions
	{
		/// <summary>
		/// Invokes the handler when it is not null.
		/// </summary>
		public static void Raise(this EventHandler handler, object sender, EventArgs args)
		{
			handler?.Invoke(sender, args);
		}
	}
}
