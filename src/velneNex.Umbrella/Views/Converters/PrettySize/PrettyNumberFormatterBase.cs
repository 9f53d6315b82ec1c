using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace velneNex.Umbrella.Views.Converters.PrettySize
{
	/// <summary>
	/// Formats numbers by steps (thousands, millions, ...): the largest step not above the value
	/// divides it, the result is rounded to <see cref="DecimalsCount"/> decimals with
	/// <see cref="RoundingAction"/>, then formatted with the format of the step (its value is
	/// {0}, its unit label {1}). Values under every step use <see cref="DefaultFormat"/>.
	/// </summary>
	public abstract class PrettyNumberFormatterBase : IPrettyNumberFormatter
	{
		protected PrettyNumberFormatterBase()
		{
			DefaultFormat = "{0:N0}";
			DecimalsCount = 1;
			RoundingAction = RoundingType.Floor;
		}

		public string DefaultFormat { get; set; }

		public int DecimalsCount { get; set; }

		public RoundingType RoundingAction { get; set; }

		/// <summary>
		/// The steps of the formatter.
		/// </summary>
		protected abstract IEnumerable<PrettyNumberFormatStep> GetSteps();

		public string Format(CultureInfo culture, double value)
		{
			culture = culture ?? CultureInfo.CurrentCulture;

			var step = GetSteps()
				.Where(s => s.StepValue > 0 && Math.Abs(value) >= s.StepValue)
				.OrderByDescending(s => s.StepValue)
				.FirstOrDefault();

			if (step == null)
			{
				return string.Format(culture, DefaultFormat, value, string.Empty);
			}

			var scaled = Round(value / step.StepValue);
			var format = step.GetFormat?.Invoke() ?? DefaultFormat;
			var label = step.GetUnitLabel?.Invoke() ?? string.Empty;

			return string.Format(culture, format, scaled, label);
		}

		private double Round(double value)
		{
			var factor = Math.Pow(10, Math.Max(0, DecimalsCount));

			switch (RoundingAction)
			{
				case RoundingType.Ceiling:
					return Math.Ceiling(value * factor) / factor;
				case RoundingType.Round:
					return Math.Round(value * factor, MidpointRounding.AwayFromZero) / factor;
				default:
					return Math.Floor(value * factor) / factor;
			}
		}
	}
}
