using System.Collections.Generic;

namespace velneNex.Umbrella.Presentation.Localization
{
	/// <summary>
	/// A registry containing IETF culture names, which are supported by the application.
	/// </summary>
	public interface ISupportedCulturesRegistry : IEnumerable<CultureInfoDecorator>
	{
		/// <summary>
		/// Register a culture info. If the ISO name is already present, no error occurs.
		/// </summary>
		void Register(CultureInfoDecorator cultureInfo);

		/// <summary>
		/// Register a culture info as fallback.
		/// </summary>
		void RegisterFallback(CultureInfoDecorator cultureInfo);

		/// <summary>
		/// Determines if the culture info is registered.
		/// </summary>
		bool IsSupported(CultureInfoDecorator cultureInfo);

		/// <summary>
		/// Fallback
		/// </summary>
		CultureInfoDecorator Fallback { get; }
	}
}
