namespace velneNex.Umbrella.Diagnostics.Eventing
{
	/// <summary>
	/// The role of an event within an activity.
	/// </summary>
	public enum EventOpcode
	{
		/// <summary>
		/// A plain event.
		/// </summary>
		Info = 0,

		/// <summary>
		/// The activity starts.
		/// </summary>
		Start = 1,

		/// <summary>
		/// The activity stops.
		/// </summary>
		Stop = 2,

		/// <summary>
		/// Work is handed over to another activity (which starts later, related to this one).
		/// </summary>
		Send = 9,
	}
}
