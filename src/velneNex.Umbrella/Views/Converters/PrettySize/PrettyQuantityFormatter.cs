using System.Collections.Generic;

namespace velneNex.Umbrella.Views.Converters.PrettySize
{
	/// <summary>
	/// Formats quantities with a thousand and a million step: 999, 1.5K, 2M.
	/// </summary>
	public class PrettyQuantityFormatter : PrettyNumberFormatterBase, IPrettyQuantityFormatter
	{
		public PrettyQuantityFormatter()
		{
			ThousandUnitLabel = "K";
			MillionUnitLabel = "M";
			ValueFormat = "{0:0.#}{1}";
		}

		public string ThousandUnitLabel { get; set; }

		public string MillionUnitLabel { get; set; }

		/// <summary>
		/// The format of the value of a step ({0}) and its unit label ({1}).
		/// </summary>
		public string ValueFormat { get; set; }

		protected override IEnumerable<PrettyNumberFormatStep> GetSteps()
		{
			yield return new PrettyNumberFormatStep { StepValue = 1000, GetFormat = () => ValueFormat, GetUnitLabel = () => ThousandUnitLabel };
			yield return new PrettyNumberFormatStep { StepValue = 1000000, GetFormat = () => ValueFormat, GetUnitLabel = () => MillionUnitLabel };
		}
	}
}
