namespace velneNex.Umbrella.Diagnostics.Eventing
{
	/// <summary>
	/// Writes the trace events of one provider. Callers test <see cref="IsEnabled"/> before
	/// building costly payloads; every write does nothing while the provider is disabled.
	/// </summary>
	public interface IEventProvider
	{
		/// <summary>
		/// Whether someone listens to the provider.
		/// </summary>
		bool IsEnabled { get; }

		/// <summary>
		/// Writes an event.
		/// </summary>
		void WriteEvent(int eventId, params object[] payload);

		/// <summary>
		/// Writes an event with the given opcode.
		/// </summary>
		void WriteEvent(int eventId, EventOpcode opcode, params object[] payload);

		/// <summary>
		/// Writes the start event of a new activity and returns it; disposing the activity writes the
		/// stop event.
		/// </summary>
		EventActivity WriteEventActivity(int startEventId, int stopEventId, params object[] payload);

		/// <summary>
		/// Writes the start event of a new activity related to an earlier one (for instance the one
		/// that sent the work) and returns it; disposing the activity writes the stop event.
		/// </summary>
		EventActivity WriteEventActivity(int startEventId, int stopEventId, EventActivity relatedActivity, params object[] payload);

		/// <summary>
		/// Writes an event that opens an activity (Start, Send) and returns the activity, to relate
		/// later events to it.
		/// </summary>
		EventActivity WriteEventActivity(int eventId, EventOpcode opcode, params object[] payload);

		/// <summary>
		/// Writes an event of an existing activity (such as its Stop).
		/// </summary>
		EventActivity WriteEventActivity(int eventId, EventOpcode opcode, EventActivity activity, params object[] payload);
	}
}
