/*
 * Keeps the registered loggers in an array that is replaced, never changed, on each registration,
 * and makes itself LogManager's repository as soon as it is built.
 */
using System;
using System.Collections.Generic;

namespace velneNex.Umbrella.Logging.Default
{
	/// <summary>
	/// A list of loggers. Creating one makes it the repository that <see cref="LogManager"/> writes
	/// to.
	/// </summary>
	public class DefaultLoggerRepository : ILoggerRepository
	{
		private readonly object _gate = new object();
		private ILogger[] _loggers = new ILogger[0];

		public DefaultLoggerRepository()
		{
			LogManager.Repository = this;
		}

		public IEnumerable<ILogger> Loggers
		{
			get
			{
				lock (_gate)
				{
					return _loggers;
				}
			}
		}

		public void Register(ILogger logger)
		{
			if (logger == null)
			{
				throw new ArgumentNullException(nameof(logger));
			}

			lock (_gate)
			{
				// Copy into a new array one slot longer, so an array already returned by Loggers
				// stays unchanged while callers read it.
				var loggers = new ILogger[_loggers.Length + 1];
				Array.Copy(_loggers, loggers, _loggers.Length);
				loggers[_loggers.Length] = logger;
				_loggers = loggers;
			}

			// LogManager re-reads Loggers here, so the new logger receives entries and its level
			// can lower the enabled minimum.
			LogManager.RefreshLogLevel();
		}
	}
}
