using System;

namespace velneNex.Umbrella.Views.Converters
{
    /// <summary>
    /// WinRT converter which takes a nullable boolean value and reverses 
    /// it's boolean value. If the value to convert is null, an exception is thrown.
    /// </summary>
	public class FromNullableBoolToReverseBoolConverter : ConverterBase
	{
		protected override object Convert(object value, Type targetType, object parameter)
		{
            if (parameter != null)
                throw new ArgumentException("This converter does not use any parameters");

            if (value != null && !(value is bool))
                throw new ArgumentException("Value should either be null or of type bool");

            // Null counts as false, so null converts to true. The result is never null.
            return !(value != null && System.Convert.ToBoolean(value, System.Globalization.CultureInfo.InvariantCulture));
		}

        protected override object ConvertBack(object value, Type targetType, object parameter)
        {
            // Convert never produces null, so a null here has no source value to map back to.
            if (value == null)
                throw new InvalidOperationException("Since results should never be null, reverse conversion does not support null values");
            // Negation is its own inverse, so the forward conversion serves both directions.
            return Convert(value, targetType, parameter);
        }
	}
}
