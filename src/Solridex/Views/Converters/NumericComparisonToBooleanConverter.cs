/*
 * Compares a bound int with ComparedValue using the operator in ComparisonType and returns the
 * boolean result. Null or non-int inputs and unlisted operators give null instead of a boolean.
 */
using velneNex.Umbrella.Views.Converters;
using System;

namespace Solridex.Views.Converters
{
    public class NumericComparisonToBooleanConverter : ConverterBase
    {
        public NumericComparisonOperator ComparisonType { get; set; }

        public int ComparedValue { get; set; }

        protected override object Convert(object value, Type targetType, object parameter)
        {
            // The as cast yields null for any boxed type other than int, so a long or double input
            // is not compared.
            var valueToCompare = value as int?;

            if (!valueToCompare.HasValue)
            {
                return null;
            }

            switch (this.ComparisonType)
            {
                case NumericComparisonOperator.Equal:
                    return (valueToCompare == ComparedValue);

                case NumericComparisonOperator.NotEqual:
                    return (valueToCompare != ComparedValue);

                case NumericComparisonOperator.Greater:
                    // The bound value is the left operand: with ComparedValue 3, a value of 5
                    // gives true and 3 gives false.
                    return (valueToCompare > ComparedValue);

                case NumericComparisonOperator.GreaterOrEqual:
                    return (valueToCompare >= ComparedValue);

                case NumericComparisonOperator.Lower:
                    return (valueToCompare < ComparedValue);

                case NumericComparisonOperator.LowerOrEqual:
                    return (valueToCompare <= ComparedValue);

                default:
                    return null;
            }
        }
    }
}
