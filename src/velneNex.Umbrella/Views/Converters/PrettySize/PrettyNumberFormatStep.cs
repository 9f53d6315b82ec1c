using System;
using velneNex.Umbrella.Extensions;
using Tracing = System.Diagnostics.Debug;

namespace velneNex.Umbrella.Views.Converters.PrettySize
{
	/// <summary>
	/// This object is not part of the public API. It is used to store the format of a given interval (used to find proper format regarding defined interval)
	/// </summary>
	public class PrettyNumberFormatStep
	{
		/// <summary>
		/// The max value for the interval.
		/// This is used what should be placed after a value in pretty size string
		/// </summary>
		public double StepValue { get; set; }

		/// <summary>
		/// This property is this to wrap resources in dotnet.
		/// </summary>
		public Func<string> GetFormat { get; set; }

		/// <summary>
		/// This property is this to wrap resources in dotnet.
		/// </summary>
		public Func<string> GetUnitLabel { get; set; }
	}
}
