/*
 * An observable list of supported cultures with an optional chosen fallback. Membership checks use
 * the decorator's name-based equality.
 */
using System.Collections.ObjectModel;
using System.Linq;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Presentation.Localization {
	public class SupportedCulturesRegistry : ObservableCollection<CultureInfoDecorator>, ISupportedCulturesRegistry {

		private CultureInfoDecorator fallback;

		public void Register( CultureInfoDecorator cultureInfo ) {
			this.AddDistinct( cultureInfo );
		}

		public void RegisterFallback( CultureInfoDecorator cultureInfo ) {
			this.fallback = cultureInfo;
			Register( cultureInfo );
		}

		public bool IsSupported( CultureInfoDecorator cultureInfo ) {
			return Contains( cultureInfo );
		}

		public CultureInfoDecorator Fallback {
			// With no chosen fallback, this returns the first registered culture, or the invariant
			// culture when the list is empty.
			get { return fallback ?? this.FirstOrDefault() ?? CultureInfoDecorator.InvariantCulture; }
		}

	}

}
