using System;

namespace velneNex.Umbrella.Logging
{
	/// <summary>
	/// One log entry, as handed to each <see cref="ILogger"/>.
	/// </summary>
	public class LoggingEvent
	{
		public LoggingEvent(long sequence, DateTimeOffset timestamp, LogLevel level, string source, object message, Exception exception, int managedThreadId, string threadName)
		{
			Sequence = sequence;
			Timestamp = timestamp;
			Level = level;
			Source = source;
			Message = message;
			Exception = exception;
			ManagedThreadId = managedThreadId;
			ThreadName = threadName;
		}

		/// <summary>
		/// Increases by one with each entry written in the process.
		/// </summary>
		public long Sequence { get; }

		public DateTimeOffset Timestamp { get; }

		public LogLevel Level { get; }

		/// <summary>
		/// The name of the log that wrote the entry, usually the full name of a type.
		/// </summary>
		public string Source { get; }

		public object Message { get; }

		public Exception Exception { get; }

		public int ManagedThreadId { get; }

		public string ThreadName { get; }
	}
}
