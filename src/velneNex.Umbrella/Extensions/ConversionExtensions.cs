using velneNex.Umbrella.Conversion;

namespace velneNex.Umbrella.Extensions
{
	/// <summary>
	/// Entry point of the conversions.
	/// </summary>
	public static class ConversionExtensions
	{
		/// <summary>
		/// Returns the conversions of the value, with the default conversion rules.
		/// </summary>
		public static ConversionExtensionPoint Conversion(this object value)
		{
			return DefaultConversionExtensions.Instance.Conversion(value);
		}
	}
}
