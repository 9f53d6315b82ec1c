/*
 * Wraps a CultureInfo with upper-cased language and culture codes, and treats two wrappers as
 * equal when their culture names match, so lookups across the localization code compare cultures
 * by name.
 */
using System.Globalization;

namespace velneNex.Umbrella.Presentation.Localization {

	public class CultureInfoDecorator {

		public CultureInfoDecorator( CultureInfo cultureInfo ) {
			this.CultureInfo = cultureInfo;
			// For en-US, Language becomes "EN" and Culture becomes "EN-US".
			this.Language = cultureInfo.TwoLetterISOLanguageName.ToUpperInvariant();
			this.Culture = cultureInfo.Name.ToUpperInvariant();
		}

		private static readonly CultureInfoDecorator invariantCulture = new CultureInfoDecorator( CultureInfo.InvariantCulture );

		public static CultureInfoDecorator InvariantCulture {
			get { return invariantCulture; }
		}

		public CultureInfo CultureInfo { get; private set; }

		public string Language { get; private set; }

		public string Culture { get; private set; }

		public override bool Equals( object obj ) {
			var other = obj as CultureInfoDecorator;
			return (other != null) && (other.CultureInfo.Name == CultureInfo.Name);
		}

		public override int GetHashCode() {
			return CultureInfo.Name.GetHashCode();
		}
	}

}
