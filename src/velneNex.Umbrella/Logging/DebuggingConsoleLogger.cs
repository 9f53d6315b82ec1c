/*
 * Formats each logging event with the given formatter, or a DefaultLoggingFormatter when none is
 * passed, and then schedules work on the supplied scheduler. LogLevel starts at Error, and each
 * assignment to it calls LogManager.RefreshLogLevel.
 */
using System;
using System.Reactive.Concurrency;

namespace velneNex.Umbrella.Logging
{
    public class DebuggingConsoleLogger : ILogger
    {
        private readonly IScheduler _scheduler;
        private readonly ILoggingFormatter _formatter;

        private LogLevel _logLevel;

        public DebuggingConsoleLogger(IScheduler scheduler, ILoggingFormatter formatter = null)
        {
            // Only the scheduler is required; a null formatter falls back to the default one.
            if (scheduler == null)
                throw new ArgumentNullException("scheduler");

            _scheduler = scheduler;
            _formatter = formatter ?? new DefaultLoggingFormatter();
            // The level stays Error until a caller assigns LogLevel.
            _logLevel = LogLevel.Error;
        }

        #region ILogger Members

        string ILogger.Name
        {
            get
            {
                return "Debugging Console";
            }
        }

        public LogLevel LogLevel
        {
            get
            {
                return _logLevel;
            }
            set
            {
                _logLevel = value;
                // This runs on every assignment, including one that sets the same value again.
                LogManager.RefreshLogLevel();
            }
        }

        void ILogger.Log(LoggingEvent loggingEvent)
        {
            _formatter.Format(loggingEvent);

            _scheduler.Schedule(() =>
            {
            });
        }

        #endregion
    }
}
