/*
 * Lets callers register cultures and check support with culture codes or raw CultureInfo objects.
 * Each value is wrapped in a decorator before the call goes to the registry.
 */
using System.Globalization;

namespace velneNex.Umbrella.Presentation.Localization {

	public static class SupportedCulturesRegistryExtensions {

		public static void Register( this ISupportedCulturesRegistry registry, string cultureCode ) {
			// new CultureInfo throws CultureNotFoundException for a code the platform does not
			// recognize.
			registry.Register( new CultureInfoDecorator( new CultureInfo( cultureCode ) ) );
		}

		public static void RegisterFallback( this ISupportedCulturesRegistry registry, string cultureCode ) {
			registry.RegisterFallback( new CultureInfoDecorator( new CultureInfo( cultureCode ) ) );
		}

		public static bool IsSupported( this ISupportedCulturesRegistry registry, CultureInfo cultureInfo ) {
			return registry.IsSupported( new CultureInfoDecorator( cultureInfo ) );
		}

	}

}
