/*
 * Legacy XAML converters that map values to Visibility, booleans, fallback values or formatted
 * strings. Several read the converter parameter "I" or "INVERSE", in any case, to swap Visible and
 * Collapsed. Boolean inputs go through System.Convert.ToBoolean with the invariant culture, so
 * strings must read True or False and numbers count as true when non-zero.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using velneNex.Umbrella.Extensions;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace velneNex.Umbrella.Views.Converters.Legacy
{
	/// <summary>
	/// Converter to translate IEnumerable value to visibility
	/// </summary>
	[Legacy("NV0054")]
	public class AnyToVisibilityConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, string culture)
		{
			var isInverse = parameter != null && (parameter.ToString().ToUpperInvariant() == "I" || parameter.ToString().ToUpperInvariant() == "INVERSE");
			var isVisible = isInverse ? Visibility.Collapsed : Visibility.Visible;
			var isCollapsed = isInverse ? Visibility.Visible : Visibility.Collapsed;

			var enumerableValue = value as IEnumerable;
			// Any non-null IEnumerable with at least one element is visible; Any stops after the
			// first element, and a non-empty string counts as a collection too.
			return enumerableValue != null && enumerableValue.Cast<object>().Any() ? isVisible : isCollapsed;
		}

		public object ConvertBack(object value, Type targetType, object parameter, string culture)
		{
			throw new NotSupportedException();
		}
	}

	[Legacy("NV0054")]
	public class BoolToVisibilityConverter : IValueConverter
	{
		/// <summary>
		/// When set, this overrides the parameter entirely, so IsInverse false ignores an "I"
		/// parameter.
		/// </summary>
		public bool? IsInverse { get; set; }

		public object Convert(object value, Type targetType, object parameter, string culture)
		{
			bool isInverse = GetIsInverse(parameter);
			var isVisible = isInverse ? Visibility.Collapsed : Visibility.Visible;
			var isCollapsed = isInverse ? Visibility.Visible : Visibility.Collapsed;

			return value != null && System.Convert.ToBoolean(value, CultureInfo.InvariantCulture) ? isVisible : isCollapsed;
		}

		public object ConvertBack(object value, Type targetType, object parameter, string culture)
		{
			// Boxed ints are accepted alongside Visibility; the result is true for Visible, or for
			// anything else when inverted, and other types give UnsetValue.
			if (value is Visibility || value is int)
			{
				var valueAsVisibility = (Visibility)value;
				var isInverse = GetIsInverse(parameter);
				return isInverse ? (int)valueAsVisibility != (int)Visibility.Visible : valueAsVisibility == Visibility.Visible;
			}

			return DependencyProperty.UnsetValue;
		}

		private bool GetIsInverse(object parameter)
		{
			return IsInverse ?? (parameter != null && (parameter.ToString().ToUpperInvariant() == "I" || parameter.ToString().ToUpperInvariant() == "INVERSE"));
		}
	}

	[Legacy("NV0054")]
	public class NullableBoolToVisibilityConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, string culture)
		{
			var isInverse = false;
			if (parameter != null)
			{
				// Unlike the other converters this uppercases with the current culture.
				var param = parameter.ToString().ToUpper();
				isInverse = param == "I" ||
							param == "INVERSE";
			}

			var isVisible = isInverse ? Visibility.Collapsed : Visibility.Visible;
			var isCollapsed = isInverse ? Visibility.Visible : Visibility.Collapsed;

			return value != null && System.Convert.ToBoolean(value, CultureInfo.InvariantCulture) ? isVisible : isCollapsed;
		}

		public object ConvertBack(object value, Type targetType, object parameter, string culture)
		{
			throw new NotSupportedException();
		}
	}

	[Legacy("NV0054")]
	public class NullCoalescingConverter : IValueConverter
	{
		public object NullValue { get; set; }
		
		public object Convert(object value, Type targetType, object parameter, string culture)
		{
			if (value == null)
			{
				// An explicitly set NullValue wins; the converter parameter is the fallback for
				// null input.
				return NullValue ?? parameter;
			}

			return value;
		}

		public object ConvertBack(object value, Type targetType, object parameter, string culture)
		{
			//Do not support two way binding
			return value;
		}
	}

	[Legacy("NV0054")]
	public class NullorBoolToCustomValueConverter : IValueConverter
	{
		public object NullorFalseValue { get; set; }

		public object NotNullorTrueValue { get; set; }

		public object Convert(object value, Type targetType, object parameter, string culture)
		{						
			// UnsetValue is treated like null and checked before ToBoolean, so it selects
			// NullorFalseValue.
			if (value == null || value == DependencyProperty.UnsetValue || !System.Convert.ToBoolean(value, CultureInfo.InvariantCulture))
			{
				return NullorFalseValue;
			}
			
			return NotNullorTrueValue;
		}

		public object ConvertBack(object value, Type targetType, object parameter, string culture)
		{
			throw new NotSupportedException();
		}		
	}

	[Legacy("NV0054")]
	public class ReverseBoolConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, string culture)
		{
			// Null becomes true; negation is its own inverse, so ConvertBack uses the same
			// expression.
			return !(value != null && System.Convert.ToBoolean(value, CultureInfo.InvariantCulture));
		}

		public object ConvertBack(object value, Type targetType, object parameter, string culture)
		{
			return !(value != null && System.Convert.ToBoolean(value, CultureInfo.InvariantCulture));
		}
	}

	[Legacy("NV0054")]
	public class StringFormatConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, string culture)
		{
			// An empty culture uses CurrentUICulture rather than CurrentCulture.
			var cultureInfo = string.IsNullOrWhiteSpace(culture) ? CultureInfo.CurrentUICulture : new CultureInfo(culture);

			if (parameter == null)
			{
				this.Log().Warn("You didn't specified the pattern to use for a string format converter. You should specified it using the ConverterParameter.");
				// With an empty pattern string.Format returns an empty string, so the value is not
				// shown.
				parameter = string.Empty;
			}

			// The value is the only format argument; example: 3.14159 with "{0:N2}" gives "3.14"
			// in an English culture.
			return string.Format(cultureInfo, parameter.ToString(), value);
		}

		public object ConvertBack(object value, Type targetType, object parameter, string culture)
		{
			throw new NotSupportedException();
		}
	}

	[Legacy("NV0054")]
	public class StringValueToVisibilityConverter : IValueConverter
	{
		public StringValueToVisibilityConverterMode Mode { get; set; }

		public object Convert(object value, Type targetType, object parameter, string culture)
		{
			// EmptyMeansVisible inverts the result; any value that is not a string counts as
			// empty.
			bool isEmptyMeansVisible = Mode == StringValueToVisibilityConverterMode.EmptyMeansVisible;

			var valueAsString = value as string;
			if (valueAsString != null
				&& valueAsString.HasValue())
			{
				return isEmptyMeansVisible ? Visibility.Collapsed : Visibility.Visible;
			}
			
			return isEmptyMeansVisible ? Visibility.Visible : Visibility.Collapsed;
		}

		public object ConvertBack(object value, Type targetType, object parameter, string culture)
		{
			throw new NotSupportedException();
		}
	}
}
