using System;
using System.Globalization;

namespace velneNex.Umbrella.Conversion
{
	/// <summary>
	/// The conversion strategy behind <c>value.Conversion().To(...)</c>; it can be registered in a
	/// container and handed to converters.
	/// </summary>
	public interface IConversionExtensions
	{
		/// <summary>
		/// Returns the conversion entry point of the value.
		/// </summary>
		ConversionExtensionPoint Conversion(object value);

		/// <summary>
		/// Converts the value of the entry point to the target type, with the culture (a default
		/// one when null).
		/// </summary>
		object To(ConversionExtensionPoint conversion, Type targetType, CultureInfo culture);
	}
}
