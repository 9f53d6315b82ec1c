using System;

namespace velneNex.Umbrella.Logging
{
	/// <summary>
	/// A named log. The Is…Enabled properties tell whether any registered logger records that
	/// level, so callers can skip building messages nobody reads. The …Format writers format a
	/// string with its arguments; given an exception instead, they log it.
	/// </summary>
	public interface ILog
	{
		string Name { get; }

		bool IsTraceEnabled { get; }
		bool IsDebugEnabled { get; }
		bool IsInfoEnabled { get; }
		bool IsWarnEnabled { get; }
		bool IsErrorEnabled { get; }
		bool IsFatalEnabled { get; }

		void Trace(object message, Exception exception = null);
		void TraceFormat(object format, params object[] args);

		void Debug(object message, Exception exception = null);
		void DebugFormat(object format, params object[] args);

		void Info(object message, Exception exception = null);
		void InfoFormat(object format, params object[] args);

		void Warn(object message, Exception exception = null);
		void WarnFormat(object format, params object[] args);

		void Error(object message, Exception exception = null);
		void ErrorFormat(object format, params object[] args);

		void Fatal(object message, Exception exception = null);
		void FatalFormat(object format, params object[] args);
	}
}
