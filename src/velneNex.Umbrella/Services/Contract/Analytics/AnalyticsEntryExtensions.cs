/*
 * Fluent helpers that add named string parameters to an analytics entry. Each typed overload
 * formats its value and calls the string overload, which writes the entry's Parameters and returns
 * the same entry so calls can be chained.
 */
using System;
using System.Globalization;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Services.Contract.Analytics
{
	public static class AnalyticsEntryExtensions
	{
		public static IAnalyticsEntry Param(this IAnalyticsEntry entry, string name, bool value)
		{
			return entry.Param(name, value.ToString());
		}

		public static IAnalyticsEntry Param(this IAnalyticsEntry entry, string name, int value)
		{
			return entry.Param(name, value.ToString(CultureInfo.InvariantCulture));
		}

		public static IAnalyticsEntry Param(this IAnalyticsEntry entry, string name, ulong value)
		{
			return entry.Param(name, value.ToString(CultureInfo.InvariantCulture));
		}

		public static IAnalyticsEntry Param(this IAnalyticsEntry entry, string name, TimeSpan value)
		{
			// The invariant "g" format writes, for example, one hour, two minutes and 3.5 seconds
			// as 1:02:03.5.
			return entry.Param(name, value.ToString("g", CultureInfo.InvariantCulture));
		}

		public static IAnalyticsEntry Param(this IAnalyticsEntry entry, string name, string value)
		{
			// The indexer overwrites an earlier value with the same name rather than throwing, so
			// the last call for a name wins.
			entry.Parameters[name] = value;

			return entry;
		}

		public static string GetParamOrDefault(this IAnalyticsEntry entry, string name, string defautlValue = null)
		{
			return entry.Parameters.GetValueOrDefault(name, defautlValue);
		}
	}
}
