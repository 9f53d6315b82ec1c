using System;
using System.Collections.Concurrent;
using velneNex.Umbrella.Logging;

namespace velneNex.Umbrella.Extensions
{
	/// <summary>
	/// The logs of types, for static code that has no instance to call <c>.Log()</c> on. Logs are
	/// cached per type.
	/// </summary>
	public static class LogExtensionPoint
	{
		private static readonly ConcurrentDictionary<Type, ILog> _logs = new ConcurrentDictionary<Type, ILog>();

		/// <summary>
		/// The log named after the type.
		/// </summary>
		public static ILog Log(Type type)
		{
			if (type == null)
			{
				throw new ArgumentNullException(nameof(type));
			}

			return _logs.GetOrAdd(type, t => LogManager.GetLogger(t));
		}

		/// <summary>
		/// The log of the source's run-time type (T when the source is null). A log is its own log.
		/// </summary>
		public static ILog Log<T>(T source)
		{
			var log = source as ILog;
			if (log != null)
			{
				return log;
			}

			return Log(source == null ? typeof(T) : source.GetType());
		}
	}
}
