using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace velneNex.Umbrella.Logging
{
	/// <summary>
	/// Hands out the named logs and routes their entries to the loggers of the current
	/// <see cref="ILoggerRepository"/>. The levels the logs report as enabled are those of the
	/// registered loggers, recomputed by <see cref="RefreshLogLevel"/>.
	/// </summary>
	public static class LogManager
	{
		private static readonly ConcurrentDictionary<string, Log> _logs = new ConcurrentDictionary<string, Log>(StringComparer.Ordinal);
		private static readonly object _gate = new object();

		private static ILoggerRepository _repository;
		private static ILogger[] _loggers = new ILogger[0];

		/// <summary>
		/// The lowest level recorded by any logger; above Fatal when no logger is registered, so
		/// nothing is enabled.
		/// </summary>
		private static int _minimumLevel = int.MaxValue;
		private static long _sequence;

		/// <summary>
		/// The log named after the full name of the type.
		/// </summary>
		public static ILog GetLogger(Type type)
		{
			if (type == null)
			{
				throw new ArgumentNullException(nameof(type));
			}

			return GetLogger(type.FullName ?? type.Name);
		}

		public static ILog GetLogger(string name)
		{
			return _logs.GetOrAdd(name ?? string.Empty, n => new Log(n));
		}

		/// <summary>
		/// Re-reads the loggers of the repository and their levels. Loggers call it when their level
		/// changes.
		/// </summary>
		public static void RefreshLogLevel()
		{
			lock (_gate)
			{
				var loggers = _repository?.Loggers?.Where(l => l != null).ToArray() ?? new ILogger[0];
				var minimum = int.MaxValue;
				foreach (var logger in loggers)
				{
					try
					{
						minimum = Math.Min(minimum, (int)logger.LogLevel);
					}
					catch
					{
						// A logger that cannot tell its level does not enable any level.
					}
				}

				_loggers = loggers;
				Volatile.Write(ref _minimumLevel, minimum);
			}
		}

		/// <summary>
		/// The repository whose loggers receive the entries; a new repository replaces the former.
		/// </summary>
		internal static ILoggerRepository Repository
		{
			get { return _repository; }
			set
			{
				lock (_gate)
				{
					_repository = value;
				}
				RefreshLogLevel();
			}
		}

		private static bool IsEnabled(LogLevel level)
		{
			return (int)level >= Volatile.Read(ref _minimumLevel);
		}

		private static void Write(string source, LogLevel level, object message, Exception exception)
		{
			if (!IsEnabled(level))
			{
				return;
			}

			var thread = Thread.CurrentThread;
			var loggingEvent = new LoggingEvent(
				Interlocked.Increment(ref _sequence),
				DateTimeOffset.Now,
				level,
				source,
				message,
				exception,
				thread.ManagedThreadId,
				thread.Name);

			foreach (var logger in Volatile.Read(ref _loggers))
			{
				try
				{
					if (level >= logger.LogLevel)
					{
						logger.Log(loggingEvent);
					}
				}
				catch
				{
					// A failing logger must not break the code that logs.
				}
			}
		}

		private sealed class Log : ILog
		{
			public Log(string name)
			{
				Name = name;
			}

			public string Name { get; }

			public bool IsTraceEnabled => IsEnabled(LogLevel.Trace);
			public bool IsDebugEnabled => IsEnabled(LogLevel.Debug);
			public bool IsInfoEnabled => IsEnabled(LogLevel.Info);
			public bool IsWarnEnabled => IsEnabled(LogLevel.Warn);
			public bool IsErrorEnabled => IsEnabled(LogLevel.Error);
			public bool IsFatalEnabled => IsEnabled(LogLevel.Fatal);

			public void Trace(object message, Exception exception = null) => Write(Name, LogLevel.Trace, message, exception);
			public void TraceFormat(object format, params object[] args) => WriteFormat(LogLevel.Trace, format, args);

			public void Debug(object message, Exception exception = null) => Write(Name, LogLevel.Debug, message, exception);
			public void DebugFormat(object format, params object[] args) => WriteFormat(LogLevel.Debug, format, args);

			public void Info(object message, Exception exception = null) => Write(Name, LogLevel.Info, message, exception);
			public void InfoFormat(object format, params object[] args) => WriteFormat(LogLevel.Info, format, args);

			public void Warn(object message, Exception exception = null) => Write(Name, LogLevel.Warn, message, exception);
			public void WarnFormat(object format, params object[] args) => WriteFormat(LogLevel.Warn, format, args);

			public void Error(object message, Exception exception = null) => Write(Name, LogLevel.Error, message, exception);
			public void ErrorFormat(object format, params object[] args) => WriteFormat(LogLevel.Error, format, args);

			public void Fatal(object message, Exception exception = null) => Write(Name, LogLevel.Fatal, message, exception);
			public void FatalFormat(object format, params object[] args) => WriteFormat(LogLevel.Fatal, format, args);

			private void WriteFormat(LogLevel level, object format, object[] args)
			{
				if (!IsEnabled(level))
				{
					return;
				}

				var exception = format as Exception;
				if (exception != null && (args == null || args.Length == 0))
				{
					Write(Name, level, exception.Message, exception);
					return;
				}

				var text = format?.ToString() ?? string.Empty;
				string message;
				try
				{
					message = args == null || args.Length == 0
						? text
						: string.Format(CultureInfo.InvariantCulture, text, args);
				}
				catch (FormatException)
				{
					// A bad format string still gets logged, with its arguments after it.
					message = text + " " + string.Join(", ", args);
				}

				Write(Name, level, message, null);
			}

			public override string ToString() => Name;
		}
	}
}
