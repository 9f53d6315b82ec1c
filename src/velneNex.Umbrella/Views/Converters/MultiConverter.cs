using System;
using System.Collections.Generic;
using System.Reflection;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Markup;

namespace velneNex.Umbrella.Views.Converters
{
	/// <summary>
	/// Supports converting a value by passing it through a list of converters.
	/// </summary>
	/// <remarks>
	/// Conversions take place in the order specified.
	///
	/// NOTE: There is a sanity check, to make sure that the final conversion
	/// results in the correct type for the target property.  If you have a
	/// Converter that creates a type which is the same as the source type, then
	/// you have to be sure to include a converter at the end of the list to make
	/// sure that a conversion results in the proper type for the target.
	/// </remarks>
	[ContentProperty(Name = "Converters")]
	public class MultiConverter : IValueConverter
	{
		public MultiConverter()
		{
			Converters = new List<IValueConverter>();
		}

		public List<IValueConverter> Converters { get; set; }

		public object Convert(object value, Type targetType, object parameter, string language)
		{
			// Any parameter is refused, so every converter in the chain receives a null parameter.
			if (parameter != null)
			{
				throw new ArgumentException("This converter does not use any parameters");
			}

			object cvtValue = value;

			foreach (var converter in Converters)
			{
				// Intermediate steps ask for object, so a converter that checks its target type,
				// such as CustomConverter, accepts them. Only the final result is checked against
				// the real target.
				cvtValue = converter.Convert(cvtValue, typeof(object), parameter, language);
			}

			if (cvtValue == null)
			{
				return null;
			}

			var conversionTarget = targetType.GetTypeInfo();
			var actualTarget = cvtValue.GetType().GetTypeInfo();

			// With an empty list, the input itself must already match the target type.
			if (!conversionTarget.IsAssignableFrom(actualTarget))
			{
				throw new InvalidOperationException("Conversion chain does not result in the proper type.");
			}

			return cvtValue;
		}

		public object ConvertBack(object value, Type targetType, object parameter, string language)
		{
			if (parameter != null)
			{
				throw new ArgumentException("This converter does not use any parameters");
			}

			object cvtValue = value;

			// Runs the list in reverse, so the last converter is undone first.
			for (int i = Converters.Count - 1; i >= 0; i--)
			{
				cvtValue = Converters[i].ConvertBack(cvtValue, targetType, parameter, language);
			}

			if (cvtValue == null)
			{
				return null;
			}

			var conversionTarget = targetType.GetTypeInfo();
			var actualTarget = cvtValue.GetType().GetTypeInfo();

			if (!conversionTarget.IsAssignableFrom(actualTarget))
			{
				throw new InvalidOperationException("Conversion chain does not result in the proper type.");
			}

			return cvtValue;
		}
	}
}
