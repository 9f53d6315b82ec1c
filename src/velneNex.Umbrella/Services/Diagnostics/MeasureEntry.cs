/*
 * One timing record: name, start time, thread id, and a nullable duration that stays null until it
 * is set.
 */
using System;

namespace velneNex.Umbrella.Services.Diagnostics
{
	public class MeasureEntry
	{
		public string Name { get; set; }
		public DateTime StartTime { get; set; }
		public TimeSpan? Duration { get; set; }
		public int ThreadId { get; set; }
	}
}
