/*
 * Finds the best registered culture for a requested one: an exact name match first, then the first
 * entry with the same language, then the same search on each parent culture up to the invariant
 * culture, which the registry overload replaces with its fallback.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace velneNex.Umbrella.Presentation.Localization {

	public static class CultureInfoExtensions {

		public static CultureInfoDecorator GetNearest( this IEnumerable<CultureInfoDecorator> decorators, CultureInfo cultureInfo ) {
			if ( cultureInfo.Equals( CultureInfo.InvariantCulture ) ) {
				return new CultureInfoDecorator( cultureInfo );
			}
			var directHit = decorators.FirstOrDefault(info => cultureInfo.Name == info.CultureInfo.Name);
			if (directHit == null) {
				var languageHit = decorators.FirstOrDefault(info => (cultureInfo.TwoLetterISOLanguageName == info.CultureInfo.TwoLetterISOLanguageName));
				if (languageHit == null) {
					// Example: with de-DE registered, de-AT has no exact match but shares the
					// language, so it gets de-DE. fr-CA with no French entry recurses to fr and
					// then to the invariant culture.
					return GetNearest(decorators, cultureInfo.Parent);
				}
				return languageHit;
			}
			return directHit;
		}

		public static CultureInfoDecorator GetNearest( this IEnumerable<CultureInfoDecorator> decorators, CultureInfoDecorator cultureInfo ) {
			if ( cultureInfo.Equals( CultureInfoDecorator.InvariantCulture ) ) {
				return cultureInfo;
			}
			var directHit = decorators.FirstOrDefault(cultureInfo.Equals);
			if (directHit == null) {
				var languageHit = decorators.FirstOrDefault(info => (cultureInfo.Language == info.Language));
				if (languageHit == null) {
					return GetNearest(decorators, cultureInfo.CultureInfo.Parent);
				}
				return languageHit;
			}
			return directHit;
		}

		public static CultureInfoDecorator GetNearest( this ISupportedCulturesRegistry registry, CultureInfoDecorator current ) {
			// The cast needs the registry to also be a sequence of decorators, as
			// SupportedCulturesRegistry is.
			var nearest = ((IEnumerable<CultureInfoDecorator>)registry).GetNearest( current );
			if ( !nearest.Equals( CultureInfoDecorator.InvariantCulture ) ) {
				return nearest;
			}
			return registry.Fallback;
		}

	}

}
