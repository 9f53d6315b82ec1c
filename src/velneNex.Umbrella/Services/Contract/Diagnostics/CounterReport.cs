using System;

namespace velneNex.Umbrella.Services.Contract.Diagnostics
{
	/// <summary>
	/// One line of <see cref="IPerformanceCountersService.GenerateReport"/>: a counter's value
	/// and/or the statistics of the measures taken under the same name.
	/// </summary>
	public class CounterReport
	{
		public string Name { get; set; }

		/// <summary>
		/// Current value of the counter of that name (0 when only measured).
		/// </summary>
		public long Value { get; set; }

		/// <summary>
		/// Number of measures taken under that name.
		/// </summary>
		public long Count { get; set; }

		public TimeSpan Total { get; set; }

		public TimeSpan Average { get; set; }

		public TimeSpan Minimum { get; set; }

		public TimeSpan Maximum { get; set; }

		public override string ToString()
		{
			return Count == 0
				? string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}: {1}", Name, Value)
				: string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}: {1} x, avg {2:0.###} ms, max {3:0.###} ms, total {4:0.###} ms", Name, Count, Average.TotalMilliseconds, Maximum.TotalMilliseconds, Total.TotalMilliseconds);
		}
	}
}
