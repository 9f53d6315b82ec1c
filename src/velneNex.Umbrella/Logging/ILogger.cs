namespace velneNex.Umbrella.Logging
{
	/// <summary>
	/// A sink for log entries (file, network, screen, …), registered in an <see cref="ILoggerRepository"/>.
	/// </summary>
	public interface ILogger
	{
		string Name { get; }

		/// <summary>
		/// The lowest level this logger records.
		/// </summary>
		LogLevel LogLevel { get; }

		void Log(LoggingEvent loggingEvent);
	}
}
