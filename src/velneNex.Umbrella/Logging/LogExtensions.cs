using System;

namespace velneNex.Umbrella.Logging
{
	/// <summary>
	/// Helpers for the writers and readers of logs.
	/// </summary>
	public static class LogExtensions
	{
		/// <summary>
		/// Writes a debug entry made from a format and its arguments.
		/// </summary>
		public static void DebugFormat(ILog log, object format, params object[] args)
		{
			log?.DebugFormat(format, args);
		}

		/// <summary>
		/// The last segment of a dotted name: "A.B.Logger" gives "Logger". Generic arguments
		/// (after a backquote) are cut too.
		/// </summary>
		public static string GetShortName(this string source)
		{
			if (string.IsNullOrEmpty(source))
			{
				return source;
			}

			var end = source.IndexOf('`');
			var name = end >= 0 ? source.Substring(0, end) : source;
			var start = name.LastIndexOf('.');
			return start >= 0 ? name.Substring(start + 1) : name;
		}
	}
}
