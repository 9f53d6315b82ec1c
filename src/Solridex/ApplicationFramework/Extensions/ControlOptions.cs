using System;

namespace ApplicationFramework.Extensions
{
	/// <summary>
	/// Options of the observers of a control's events.
	/// </summary>
	public static class ControlOptions
	{
		/// <summary>
		/// How the events of a control are observed.
		/// </summary>
		[Flags]
		public enum Events
		{
			/// <summary>
			/// The events as the control raises them: the handler is added and removed on the
			/// dispatcher of the control, and each event is sent at once, on the thread that raises it.
			/// </summary>
			None = 0,
		}
	}
}
