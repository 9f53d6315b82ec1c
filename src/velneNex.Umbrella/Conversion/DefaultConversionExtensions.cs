/*
 * Converts a value to a target type by trying a fixed chain of cases in order. It returns at the
 * first case that applies and throws InvalidCastException when none does; a null culture means
 * invariant formatting and parsing throughout.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace velneNex.Umbrella.Conversion
{
	/// <summary>
	/// The default conversions: nulls to the default value of the target, values already of the
	/// target type as they are, enums from their numbers or names (a string, or the text of any other
	/// value), strings from formattable values, then the system conversions (IConvertible, type
	/// converters).
	/// </summary>
	public class DefaultConversionExtensions : IConversionExtensions
	{
		/// <summary>
		/// The class keeps no state, so this one shared object serves every caller.
		/// </summary>
		internal static readonly DefaultConversionExtensions Instance = new DefaultConversionExtensions();

		public ConversionExtensionPoint Conversion(object value)
		{
			return new ConversionExtensionPoint(value, this);
		}

		public object To(ConversionExtensionPoint conversion, Type targetType, CultureInfo culture)
		{
			if (conversion == null)
			{
				throw new ArgumentNullException(nameof(conversion));
			}
			if (targetType == null)
			{
				throw new ArgumentNullException(nameof(targetType));
			}

			culture = culture ?? CultureInfo.InvariantCulture;

			var value = conversion.ExtendedValue;
			var targetInfo = targetType.GetTypeInfo();
			var underlyingType = Nullable.GetUnderlyingType(targetType);

			if (value == null)
			{
				// A null becomes 0 for int, but null for int? or any reference type, since only
				// non-nullable value types get a created default.
				return targetInfo.IsValueType && underlyingType == null ? Activator.CreateInstance(targetType) : null;
			}

			if (targetInfo.IsInstanceOfType(value))
			{
				return value;
			}

			// For a nullable target the rest of the chain works on its underlying type, so "5" to
			// int? goes on as a conversion to int.
			var type = underlyingType ?? targetType;
			var text = value as string;

			// Blank text for a nullable target, such as " " to int?, gives null instead of a parse
			// error.
			if (underlyingType != null && text != null && string.IsNullOrWhiteSpace(text))
			{
				return null;
			}

			if (type == typeof(string))
			{
				var formattable = value as IFormattable;
				return formattable != null ? formattable.ToString(null, culture) : value.ToString();
			}

			if (type.GetTypeInfo().IsEnum)
			{
				// Strings and non-convertible values are parsed as a member name or number text,
				// ignoring case and surrounding spaces. Convertible values such as the number 2 go
				// through Enum.ToObject, which also accepts numbers with no named member.
				return text != null || !(value is IConvertible)
					? Enum.Parse(type, (text ?? value.ToString()).Trim(), true)
					: Enum.ToObject(type, value);
			}

			if (text != null)
			{
				if (type == typeof(Guid))
				{
					return Guid.Parse(text);
				}
				if (type == typeof(TimeSpan))
				{
					return TimeSpan.Parse(text, culture);
				}
				if (type == typeof(DateTimeOffset))
				{
					return DateTimeOffset.Parse(text, culture, DateTimeStyles.RoundtripKind);
				}
				if (type == typeof(Uri))
				{
					return new Uri(text, UriKind.RelativeOrAbsolute);
				}
			}

			if (value is IConvertible && typeof(IConvertible).GetTypeInfo().IsAssignableFrom(type.GetTypeInfo()))
			{
				return System.Convert.ChangeType(value, type, culture);
			}

			var converter = TypeDescriptor.GetConverter(type);
			if (converter.CanConvertFrom(value.GetType()))
			{
				return converter.ConvertFrom(null, culture, value);
			}

			var sourceConverter = TypeDescriptor.GetConverter(value.GetType());
			if (sourceConverter.CanConvertTo(type))
			{
				return sourceConverter.ConvertTo(null, culture, value, type);
			}

			throw new InvalidCastException(string.Format(CultureInfo.InvariantCulture, "Cannot convert a value of type {0} to {1}.", value.GetType().FullName, targetType.FullName));
		}
	}
}
