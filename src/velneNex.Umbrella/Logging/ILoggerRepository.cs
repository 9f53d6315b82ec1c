using System.Collections.Generic;

namespace velneNex.Umbrella.Logging
{
	/// <summary>
	/// The loggers that receive the entries written through <see cref="LogManager"/>.
	/// </summary>
	public interface ILoggerRepository
	{
		IEnumerable<ILogger> Loggers { get; }

		void Register(ILogger logger);
	}
}
