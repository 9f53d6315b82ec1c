/*
 * Maps a double linearly from the source range onto the target range, with fixed values for inputs
 * that fall outside it. The defaults of 0 and 1 for both ranges pass values between 0 and 1
 * through unchanged.
 */
using System;

namespace velneNex.Umbrella.Views.Converters
{
    /// <summary>
    /// WinRT Converter which scales a double value between a given start value and end value
    /// to new start and end values.
    /// </summary>
	public class FromDoubleToDoubleConverter : ConverterBase
    {
        public FromDoubleToDoubleConverter()
        {
            this.EndSource = 1;
            this.EndTarget = 1;
        }

        public double UnderflowTarget { get; set; }
        public double OverflowTarget { get; set; }

        public double StartSource { get; set; }
        public double EndSource { get; set; }

        public double StartTarget { get; set; }
        public double EndTarget { get; set; }

		protected override object Convert(object value, Type targetType, object parameter)
		{
            if (this.EndSource == this.StartSource)
                throw new InvalidOperationException("The start and end source must differ.");

            if (!(value is double))
                return this.UnderflowTarget;

			// Gives the value's position within the source range, 0 at StartSource and 1 at
			// EndSource. For example, source 0..10, target 100..200 and value 2.5 give 0.25 and a
			// result of 125.
			var percentage = ((double) value - this.StartSource) / (this.EndSource - this.StartSource);

            if (percentage < 0)
                return this.UnderflowTarget;
            else if (percentage > 1)
                return this.OverflowTarget;
            else
			    return (this.EndTarget - this.StartTarget) * percentage + this.StartTarget;
		}
    }
}
