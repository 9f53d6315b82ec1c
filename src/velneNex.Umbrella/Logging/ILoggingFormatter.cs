namespace velneNex.Umbrella.Logging
{
	/// <summary>
	/// Turns a log entry into one line of text.
	/// </summary>
	public interface ILoggingFormatter
	{
		string Format(LoggingEvent loggingEvent);
	}
}
