using System;
using System.Globalization;

namespace velneNex.Umbrella.Conversion
{
	/// <summary>
	/// Conversions of a value to another type, reached through <c>value.Conversion()</c>.
	/// </summary>
	public class ConversionExtensionPoint
	{
		private readonly IConversionExtensions _extensions;

		public ConversionExtensionPoint(object value, IConversionExtensions extensions)
		{
			ExtendedValue = value;
			_extensions = extensions ?? throw new ArgumentNullException(nameof(extensions));
		}

		/// <summary>
		/// The value to convert.
		/// </summary>
		public object ExtendedValue { get; private set; }

		/// <summary>
		/// Converts the value to T, with the culture (the invariant one when null).
		/// </summary>
		public T To<T>(CultureInfo culture = null)
		{
			return (T)_extensions.To(this, typeof(T), culture);
		}

		/// <summary>
		/// Converts the value to the target type, with the culture (the invariant one when null).
		/// </summary>
		public object To(Type targetType, CultureInfo culture)
		{
			return _extensions.To(this, targetType, culture);
		}
	}
}
