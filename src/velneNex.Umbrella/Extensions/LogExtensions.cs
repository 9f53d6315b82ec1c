using System;
using velneNex.Umbrella.Logging;

namespace velneNex.Umbrella.Extensions
{
	/// <summary>
	/// <c>x.Log()</c>: the log named after the type of any object, and the lazy "…IfEnabled" writers
	/// that build their message only when the level is recorded.
	/// </summary>
	public static class LogExtensions
	{
		/// <summary>
		/// The log of the source's type (its run-time type, or T for null). A log is its own log.
		/// </summary>
		public static ILog Log<T>(this T source)
		{
			return LogExtensionPoint.Log(source);
		}

		public static void TraceIfEnabled(this ILog log, Func<string> message, Exception exception = null)
		{
			if (log.IsTraceEnabled)
			{
				log.Trace(message(), exception);
			}
		}

		public static void DebugIfEnabled(this ILog log, Func<string> message, Exception exception = null)
		{
			if (log.IsDebugEnabled)
			{
				log.Debug(message(), exception);
			}
		}

		public static void InfoIfEnabled(this ILog log, Func<string> message, Exception exception = null)
		{
			if (log.IsInfoEnabled)
			{
				log.Info(message(), exception);
			}
		}

		public static void WarnIfEnabled(this ILog log, Func<string> message, Exception exception = null)
		{
			if (log.IsWarnEnabled)
			{
				log.Warn(message(), exception);
			}
		}

		public static void ErrorIfEnabled(this ILog log, Func<string> message, Exception exception = null)
		{
			if (log.IsErrorEnabled)
			{
				log.Error(message(), exception);
			}
		}

		public static void FatalIfEnabled(this ILog log, Func<string> message, Exception exception = null)
		{
			if (log.IsFatalEnabled)
			{
				log.Fatal(message(), exception);
			}
		}
	}
}
