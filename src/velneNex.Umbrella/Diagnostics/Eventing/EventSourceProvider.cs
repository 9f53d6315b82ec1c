/*
 * Maps the IEventProvider calls onto an EventSource. Every public overload ends in the private
 * Write, which drops the event when no listener has enabled the source and otherwise writes one
 * self-describing event named from its id. Activity overloads create a new Guid as the activity id
 * unless an activity is passed in. The start/stop overload hands EventActivity a callback that
 * writes the stop event with the same payload and that activity's id.
 */
using System;
using System.Diagnostics.Tracing;
using System.Linq;

namespace velneNex.Umbrella.Diagnostics.Eventing
{
	/// <summary>
	/// A trace provider written through a self-describing event source. Each event is named
	/// "Event{id}" and carries its id and its payload as text; activities use the event source's
	/// activity ids.
	/// </summary>
	internal sealed class EventSourceProvider : EventSource, IEventProvider
	{
		/// <summary>
		/// The source name joins a fixed prefix with the provider Guid in hyphenated form, so each
		/// provider id gets its own event source.
		/// </summary>
		public EventSourceProvider(Guid providerId)
			: base("velneNex-Umbrella-" + providerId.ToString("D"), EventSourceSettings.EtwSelfDescribingEventFormat)
		{
		}

		bool IEventProvider.IsEnabled => IsEnabled();

		[NonEvent]
		public new void WriteEvent(int eventId, params object[] payload)
		{
			Write(eventId, EventOpcode.Info, Guid.Empty, Guid.Empty, payload);
		}

		[NonEvent]
		public void WriteEvent(int eventId, EventOpcode opcode, params object[] payload)
		{
			Write(eventId, opcode, Guid.Empty, Guid.Empty, payload);
		}

		[NonEvent]
		public EventActivity WriteEventActivity(int startEventId, int stopEventId, params object[] payload)
		{
			return WriteEventActivity(startEventId, stopEventId, null, payload);
		}

		[NonEvent]
		public EventActivity WriteEventActivity(int startEventId, int stopEventId, EventActivity relatedActivity, params object[] payload)
		{
			var activity = new EventActivity(Guid.NewGuid(), a => Write(stopEventId, EventOpcode.Stop, a.Id, Guid.Empty, payload));

			Write(startEventId, EventOpcode.Start, activity.Id, relatedActivity?.Id ?? Guid.Empty, payload);

			return activity;
		}

		[NonEvent]
		public EventActivity WriteEventActivity(int eventId, EventOpcode opcode, params object[] payload)
		{
			var activity = new EventActivity(Guid.NewGuid());

			Write(eventId, opcode, activity.Id, Guid.Empty, payload);

			return activity;
		}

		[NonEvent]
		public EventActivity WriteEventActivity(int eventId, EventOpcode opcode, EventActivity activity, params object[] payload)
		{
			// Reusing a passed activity lets several events share one activity id; null gets a new
			// one.
			activity = activity ?? new EventActivity(Guid.NewGuid());

			Write(eventId, opcode, activity.Id, Guid.Empty, payload);

			return activity;
		}

		[NonEvent]
		private void Write(int eventId, EventOpcode opcode, Guid activityId, Guid relatedActivityId, object[] payload)
		{
			if (!IsEnabled())
			{
				return;
			}

			var options = new EventSourceOptions { Opcode = (System.Diagnostics.Tracing.EventOpcode)(int)opcode };
			// Null payload items are written as the text "null", so a payload of 1, null, "x"
			// becomes "1, null, x".
			var data = new
			{
				EventId = eventId,
				Payload = payload == null ? string.Empty : string.Join(", ", payload.Select(p => p?.ToString() ?? "null")),
			};

			Write("Event" + eventId, ref options, ref activityId, ref relatedActivityId, ref data);
		}
	}
}
