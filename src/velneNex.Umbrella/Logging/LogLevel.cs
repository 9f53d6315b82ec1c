namespace velneNex.Umbrella.Logging
{
	/// <summary>
	/// Severity of a log entry, from the most verbose to the most severe. A logger set to a level
	/// records the entries of that level and above.
	/// </summary>
	public enum LogLevel
	{
		Trace = 0,
		Debug = 1,
		Info = 2,
		Warn = 3,
		Error = 4,
		Fatal = 5,
	}
}
