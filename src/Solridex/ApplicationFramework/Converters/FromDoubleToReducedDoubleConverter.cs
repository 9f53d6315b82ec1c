/*
 * Subtracts Substract only when the value exceeds it: with Substract 10, 25 gives 15, while 8 and
 * 10 stay unchanged.
 */
using velneNex.Umbrella.Views.Converters;
using System;

namespace ApplicationFramework.Converters
{
	public class FromDoubleToReducedDoubleConverter : ConverterBase
	{
		public double Substract { get; set; }

		protected override object Convert(object value, Type targetType, object parameter)
		{
			var doubleValue = (double)value;
			return doubleValue > Substract
				? doubleValue - Substract
				: doubleValue;
		}
	}
}
